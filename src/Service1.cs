using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

[DebuggerStepThrough]
[GeneratedCode("wsdl", "4.0.30319.33440")]
[WebServiceBinding(Name = "Service1Soap", Namespace = "http://webservice.valmetix.com/")]
[DesignerCategory("code")]
public class Service1 : SoapHttpClientProtocol
{
	private SendOrPostCallback HelloWorldOperationCompleted;

	private SendOrPostCallback SubmitChannelInfoOperationCompleted;

	private SendOrPostCallback CheckVersionOperationCompleted;

	private SendOrPostCallback HasUsedMailsOperationCompleted;

	private SendOrPostCallback ReceiveMailOperationCompleted;

	private SendOrPostCallback UseGiftCodeOperationCompleted;

	private SendOrPostCallback ShowTableOperationCompleted;

	private SendOrPostCallback SubmitSuggestionOperationCompleted;

	private SendOrPostCallback RegisterOperationCompleted;

	private SendOrPostCallback LoginOperationCompleted;

	private SendOrPostCallback GetRankOperationCompleted;

	private SendOrPostCallback UploadScoreOperationCompleted;

	private SendOrPostCallback DoSdkLoginOperationCompleted;

	public Service1()
	{
		Url = "http://localhost:9499/Service1.asmx";
	}

	public event HelloWorldCompletedEventHandler HelloWorldCompleted;

	public event SubmitChannelInfoCompletedEventHandler SubmitChannelInfoCompleted;

	public event CheckVersionCompletedEventHandler CheckVersionCompleted;

	public event HasUsedMailsCompletedEventHandler HasUsedMailsCompleted;

	public event ReceiveMailCompletedEventHandler ReceiveMailCompleted;

	public event UseGiftCodeCompletedEventHandler UseGiftCodeCompleted;

	public event ShowTableCompletedEventHandler ShowTableCompleted;

	public event SubmitSuggestionCompletedEventHandler SubmitSuggestionCompleted;

	public event RegisterCompletedEventHandler RegisterCompleted;

	public event LoginCompletedEventHandler LoginCompleted;

	public event GetRankCompletedEventHandler GetRankCompleted;

	public event UploadScoreCompletedEventHandler UploadScoreCompleted;

	public event DoSdkLoginCompletedEventHandler DoSdkLoginCompleted;

	[SoapDocumentMethod("http://webservice.valmetix.com/HelloWorld", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string HelloWorld()
	{
		object[] results = Invoke("HelloWorld", new object[0]);
		return (string)results[0];
	}

	public IAsyncResult BeginHelloWorld(AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("HelloWorld", new object[0], callback, asyncState);
	}

	public string EndHelloWorld(IAsyncResult asyncResult)
	{
		object[] results = EndInvoke(asyncResult);
		return (string)results[0];
	}

	public void HelloWorldAsync()
	{
		HelloWorldAsync(null);
	}

	public void HelloWorldAsync(object userState)
	{
		if (HelloWorldOperationCompleted == null)
		{
			HelloWorldOperationCompleted = OnHelloWorldOperationCompleted;
		}
		InvokeAsync("HelloWorld", new object[0], HelloWorldOperationCompleted, userState);
	}

	private void OnHelloWorldOperationCompleted(object arg)
	{
		if (this.HelloWorldCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.HelloWorldCompleted(this, new HelloWorldCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.valmetix.com/SubmitChannelInfo", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public int SubmitChannelInfo(string channelName, string deviceUniqueIdentifier)
	{
		object[] results = Invoke("SubmitChannelInfo", new object[2] { channelName, deviceUniqueIdentifier });
		return (int)results[0];
	}

	public IAsyncResult BeginSubmitChannelInfo(string channelName, string deviceUniqueIdentifier, AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("SubmitChannelInfo", new object[2] { channelName, deviceUniqueIdentifier }, callback, asyncState);
	}

	public int EndSubmitChannelInfo(IAsyncResult asyncResult)
	{
		object[] results = EndInvoke(asyncResult);
		return (int)results[0];
	}

	public void SubmitChannelInfoAsync(string channelName, string deviceUniqueIdentifier)
	{
		SubmitChannelInfoAsync(channelName, deviceUniqueIdentifier, null);
	}

	public void SubmitChannelInfoAsync(string channelName, string deviceUniqueIdentifier, object userState)
	{
		if (SubmitChannelInfoOperationCompleted == null)
		{
			SubmitChannelInfoOperationCompleted = OnSubmitChannelInfoOperationCompleted;
		}
		InvokeAsync("SubmitChannelInfo", new object[2] { channelName, deviceUniqueIdentifier }, SubmitChannelInfoOperationCompleted, userState);
	}

	private void OnSubmitChannelInfoOperationCompleted(object arg)
	{
		if (this.SubmitChannelInfoCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.SubmitChannelInfoCompleted(this, new SubmitChannelInfoCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.valmetix.com/CheckVersion", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string CheckVersion(string platformName)
	{
		object[] results = Invoke("CheckVersion", new object[1] { platformName });
		return (string)results[0];
	}

	public IAsyncResult BeginCheckVersion(string platformName, AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("CheckVersion", new object[1] { platformName }, callback, asyncState);
	}

	public string EndCheckVersion(IAsyncResult asyncResult)
	{
		object[] results = EndInvoke(asyncResult);
		return (string)results[0];
	}

	public void CheckVersionAsync(string platformName)
	{
		CheckVersionAsync(platformName, null);
	}

	public void CheckVersionAsync(string platformName, object userState)
	{
		if (CheckVersionOperationCompleted == null)
		{
			CheckVersionOperationCompleted = OnCheckVersionOperationCompleted;
		}
		InvokeAsync("CheckVersion", new object[1] { platformName }, CheckVersionOperationCompleted, userState);
	}

	private void OnCheckVersionOperationCompleted(object arg)
	{
		if (this.CheckVersionCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.CheckVersionCompleted(this, new CheckVersionCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.valmetix.com/HasUsedMails", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public void HasUsedMails(string strSource)
	{
		Invoke("HasUsedMails", new object[1] { strSource });
	}

	public IAsyncResult BeginHasUsedMails(string strSource, AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("HasUsedMails", new object[1] { strSource }, callback, asyncState);
	}

	public void EndHasUsedMails(IAsyncResult asyncResult)
	{
		EndInvoke(asyncResult);
	}

	public void HasUsedMailsAsync(string strSource)
	{
		HasUsedMailsAsync(strSource, null);
	}

	public void HasUsedMailsAsync(string strSource, object userState)
	{
		if (HasUsedMailsOperationCompleted == null)
		{
			HasUsedMailsOperationCompleted = OnHasUsedMailsOperationCompleted;
		}
		InvokeAsync("HasUsedMails", new object[1] { strSource }, HasUsedMailsOperationCompleted, userState);
	}

	private void OnHasUsedMailsOperationCompleted(object arg)
	{
		if (this.HasUsedMailsCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.HasUsedMailsCompleted(this, new AsyncCompletedEventArgs(invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.valmetix.com/ReceiveMail", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string ReceiveMail(int userID, string password, int limit)
	{
		object[] results = Invoke("ReceiveMail", new object[3] { userID, password, limit });
		return (string)results[0];
	}

	public IAsyncResult BeginReceiveMail(int userID, string password, int limit, AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("ReceiveMail", new object[3] { userID, password, limit }, callback, asyncState);
	}

	public string EndReceiveMail(IAsyncResult asyncResult)
	{
		object[] results = EndInvoke(asyncResult);
		return (string)results[0];
	}

	public void ReceiveMailAsync(int userID, string password, int limit)
	{
		ReceiveMailAsync(userID, password, limit, null);
	}

	public void ReceiveMailAsync(int userID, string password, int limit, object userState)
	{
		if (ReceiveMailOperationCompleted == null)
		{
			ReceiveMailOperationCompleted = OnReceiveMailOperationCompleted;
		}
		InvokeAsync("ReceiveMail", new object[3] { userID, password, limit }, ReceiveMailOperationCompleted, userState);
	}

	private void OnReceiveMailOperationCompleted(object arg)
	{
		if (this.ReceiveMailCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.ReceiveMailCompleted(this, new ReceiveMailCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.valmetix.com/UseGiftCode", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public int UseGiftCode(string gameName, string codeNo, bool justCheck)
	{
		object[] results = Invoke("UseGiftCode", new object[3] { gameName, codeNo, justCheck });
		return (int)results[0];
	}

	public IAsyncResult BeginUseGiftCode(string gameName, string codeNo, bool justCheck, AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("UseGiftCode", new object[3] { gameName, codeNo, justCheck }, callback, asyncState);
	}

	public int EndUseGiftCode(IAsyncResult asyncResult)
	{
		object[] results = EndInvoke(asyncResult);
		return (int)results[0];
	}

	public void UseGiftCodeAsync(string gameName, string codeNo, bool justCheck)
	{
		UseGiftCodeAsync(gameName, codeNo, justCheck, null);
	}

	public void UseGiftCodeAsync(string gameName, string codeNo, bool justCheck, object userState)
	{
		if (UseGiftCodeOperationCompleted == null)
		{
			UseGiftCodeOperationCompleted = OnUseGiftCodeOperationCompleted;
		}
		InvokeAsync("UseGiftCode", new object[3] { gameName, codeNo, justCheck }, UseGiftCodeOperationCompleted, userState);
	}

	private void OnUseGiftCodeOperationCompleted(object arg)
	{
		if (this.UseGiftCodeCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.UseGiftCodeCompleted(this, new UseGiftCodeCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.valmetix.com/ShowTable", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string ShowTable()
	{
		object[] results = Invoke("ShowTable", new object[0]);
		return (string)results[0];
	}

	public IAsyncResult BeginShowTable(AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("ShowTable", new object[0], callback, asyncState);
	}

	public string EndShowTable(IAsyncResult asyncResult)
	{
		object[] results = EndInvoke(asyncResult);
		return (string)results[0];
	}

	public void ShowTableAsync()
	{
		ShowTableAsync(null);
	}

	public void ShowTableAsync(object userState)
	{
		if (ShowTableOperationCompleted == null)
		{
			ShowTableOperationCompleted = OnShowTableOperationCompleted;
		}
		InvokeAsync("ShowTable", new object[0], ShowTableOperationCompleted, userState);
	}

	private void OnShowTableOperationCompleted(object arg)
	{
		if (this.ShowTableCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.ShowTableCompleted(this, new ShowTableCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.valmetix.com/SubmitSuggestion", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public int SubmitSuggestion(string strSource)
	{
		object[] results = Invoke("SubmitSuggestion", new object[1] { strSource });
		return (int)results[0];
	}

	public IAsyncResult BeginSubmitSuggestion(string strSource, AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("SubmitSuggestion", new object[1] { strSource }, callback, asyncState);
	}

	public int EndSubmitSuggestion(IAsyncResult asyncResult)
	{
		object[] results = EndInvoke(asyncResult);
		return (int)results[0];
	}

	public void SubmitSuggestionAsync(string strSource)
	{
		SubmitSuggestionAsync(strSource, null);
	}

	public void SubmitSuggestionAsync(string strSource, object userState)
	{
		if (SubmitSuggestionOperationCompleted == null)
		{
			SubmitSuggestionOperationCompleted = OnSubmitSuggestionOperationCompleted;
		}
		InvokeAsync("SubmitSuggestion", new object[1] { strSource }, SubmitSuggestionOperationCompleted, userState);
	}

	private void OnSubmitSuggestionOperationCompleted(object arg)
	{
		if (this.SubmitSuggestionCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.SubmitSuggestionCompleted(this, new SubmitSuggestionCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.valmetix.com/Register", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public int Register(string str)
	{
		object[] results = Invoke("Register", new object[1] { str });
		return (int)results[0];
	}

	public IAsyncResult BeginRegister(string str, AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("Register", new object[1] { str }, callback, asyncState);
	}

	public int EndRegister(IAsyncResult asyncResult)
	{
		object[] results = EndInvoke(asyncResult);
		return (int)results[0];
	}

	public void RegisterAsync(string str)
	{
		RegisterAsync(str, null);
	}

	public void RegisterAsync(string str, object userState)
	{
		if (RegisterOperationCompleted == null)
		{
			RegisterOperationCompleted = OnRegisterOperationCompleted;
		}
		InvokeAsync("Register", new object[1] { str }, RegisterOperationCompleted, userState);
	}

	private void OnRegisterOperationCompleted(object arg)
	{
		if (this.RegisterCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.RegisterCompleted(this, new RegisterCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.valmetix.com/Login", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string Login(string str)
	{
		object[] results = Invoke("Login", new object[1] { str });
		return (string)results[0];
	}

	public IAsyncResult BeginLogin(string str, AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("Login", new object[1] { str }, callback, asyncState);
	}

	public string EndLogin(IAsyncResult asyncResult)
	{
		object[] results = EndInvoke(asyncResult);
		return (string)results[0];
	}

	public void LoginAsync(string str)
	{
		LoginAsync(str, null);
	}

	public void LoginAsync(string str, object userState)
	{
		if (LoginOperationCompleted == null)
		{
			LoginOperationCompleted = OnLoginOperationCompleted;
		}
		InvokeAsync("Login", new object[1] { str }, LoginOperationCompleted, userState);
	}

	private void OnLoginOperationCompleted(object arg)
	{
		if (this.LoginCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.LoginCompleted(this, new LoginCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.valmetix.com/GetRank", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string GetRank(string strSource)
	{
		object[] results = Invoke("GetRank", new object[1] { strSource });
		return (string)results[0];
	}

	public IAsyncResult BeginGetRank(string strSource, AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("GetRank", new object[1] { strSource }, callback, asyncState);
	}

	public string EndGetRank(IAsyncResult asyncResult)
	{
		object[] results = EndInvoke(asyncResult);
		return (string)results[0];
	}

	public void GetRankAsync(string strSource)
	{
		GetRankAsync(strSource, null);
	}

	public void GetRankAsync(string strSource, object userState)
	{
		if (GetRankOperationCompleted == null)
		{
			GetRankOperationCompleted = OnGetRankOperationCompleted;
		}
		InvokeAsync("GetRank", new object[1] { strSource }, GetRankOperationCompleted, userState);
	}

	private void OnGetRankOperationCompleted(object arg)
	{
		if (this.GetRankCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.GetRankCompleted(this, new GetRankCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.valmetix.com/UploadScore", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public int UploadScore(string strSource)
	{
		object[] results = Invoke("UploadScore", new object[1] { strSource });
		return (int)results[0];
	}

	public IAsyncResult BeginUploadScore(string strSource, AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("UploadScore", new object[1] { strSource }, callback, asyncState);
	}

	public int EndUploadScore(IAsyncResult asyncResult)
	{
		object[] results = EndInvoke(asyncResult);
		return (int)results[0];
	}

	public void UploadScoreAsync(string strSource)
	{
		UploadScoreAsync(strSource, null);
	}

	public void UploadScoreAsync(string strSource, object userState)
	{
		if (UploadScoreOperationCompleted == null)
		{
			UploadScoreOperationCompleted = OnUploadScoreOperationCompleted;
		}
		InvokeAsync("UploadScore", new object[1] { strSource }, UploadScoreOperationCompleted, userState);
	}

	private void OnUploadScoreOperationCompleted(object arg)
	{
		if (this.UploadScoreCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.UploadScoreCompleted(this, new UploadScoreCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	[SoapDocumentMethod("http://webservice.valmetix.com/DoSdkLogin", RequestNamespace = "http://webservice.valmetix.com/", ResponseNamespace = "http://webservice.valmetix.com/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
	public string DoSdkLogin(string strSource)
	{
		object[] results = Invoke("DoSdkLogin", new object[1] { strSource });
		return (string)results[0];
	}

	public IAsyncResult BeginDoSdkLogin(string strSource, AsyncCallback callback, object asyncState)
	{
		return BeginInvoke("DoSdkLogin", new object[1] { strSource }, callback, asyncState);
	}

	public string EndDoSdkLogin(IAsyncResult asyncResult)
	{
		object[] results = EndInvoke(asyncResult);
		return (string)results[0];
	}

	public void DoSdkLoginAsync(string strSource)
	{
		DoSdkLoginAsync(strSource, null);
	}

	public void DoSdkLoginAsync(string strSource, object userState)
	{
		if (DoSdkLoginOperationCompleted == null)
		{
			DoSdkLoginOperationCompleted = OnDoSdkLoginOperationCompleted;
		}
		InvokeAsync("DoSdkLogin", new object[1] { strSource }, DoSdkLoginOperationCompleted, userState);
	}

	private void OnDoSdkLoginOperationCompleted(object arg)
	{
		if (this.DoSdkLoginCompleted != null)
		{
			InvokeCompletedEventArgs invokeCompletedEventArgs = (InvokeCompletedEventArgs)arg;
			this.DoSdkLoginCompleted(this, new DoSdkLoginCompletedEventArgs(invokeCompletedEventArgs.Results, invokeCompletedEventArgs.Error, invokeCompletedEventArgs.Cancelled, invokeCompletedEventArgs.UserState));
		}
	}

	public new void CancelAsync(object userState)
	{
		base.CancelAsync(userState);
	}
}
