/*
 * Wraps a generated web-service client in a single persistent Unity object that issues requests
 * and hands results back to callbacks. Each async method bumps a per-request counter, starts the
 * matching Begin call with that number as its state, and records the handle, timeout, callback and
 * request kind in a shared list. A coroutine keyed by the same number polls the handle each frame,
 * ends the call or gives up after the timeout, then invokes the callback and removes the entry.
 * Registration results are also saved to PlayerPrefs under USER_ID and USER_PASSWORD, which the
 * suggestion methods read to reuse or create an account.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using ClientUse;
using LitJson;

public class MyService : MonoBehaviour {
	/// <summary>
	/// Read only when the shared client is first created in Instance, so changing it afterwards
	/// does not redirect a client that already exists.
	/// </summary>
	public static string ServerUrl = "http://webservice.game-backend.example/match";
	/// <summary>
	/// The client is created only here, so every request method relies on Instance having been read
	/// at least once; AddComponent runs Awake, which also assigns myService.
	/// </summary>
	public static MyService Instance{
		get{
			if(webService == null)
			{
				webService = new Service1();
				webService.Url = ServerUrl + "/Service1.asmx";	
			}
			if(myService == null)
			{
				GameObject go = new GameObject("MyService");
				myService = go.AddComponent<MyService>();
			}
			return myService;
		}
		private set{
			myService = value;
		}
	}

	/// <summary>
	/// PlayerPrefs keys under which the registered ID and password are kept between sessions.
	/// </summary>
	public const string USER_ID = "USER_ID";
	public const string USER_PASSWORD = "USER_PASSWORD";

	/// <summary>
	/// Receives -1 when the Begin call throws or the End call fails, 999 on timeout, and otherwise
	/// the value the End call returned.
	/// </summary>
	public delegate void delegate_callBack(object result);
	private enum FunctionCall{Register, SubmitSuggestion, UseGiftCode,
		ReceiveMail, HasUsedMailIncrease,
		CheckVersion, SubmitChannel}

	/// <summary>
	/// asyncState is incremented before Begin, so a throwing Begin still uses up a number; in that
	/// case the callback runs at once with -1 and nothing is queued.
	/// </summary>
	public void SubmitChannelAsyc(string channelName, string deviceUniqueIdentifier, delegate_callBack OnComplete, float timeout = 10){
		IAsyncResult iAsyncResult = null;
		try {
			iAsyncResult = webService.BeginSubmitChannelInfo (channelName, deviceUniqueIdentifier, null, (++asyncState));
		} catch (Exception ex) {
			OnComplete.Invoke(-1);
			return;
		}
		// asyncState now equals the number passed to Begin, which is what ties this entry to its
		// coroutine.
		AsyPara asyPara = new AsyPara (asyncState, timeout, OnComplete, iAsyncResult, FunctionCall.SubmitChannel);
		AsyParaArray.Instance.Add (asyPara);
		// Started by method name, so renaming WaitForResult breaks every request without a compile
		// error.
		StartCoroutine ("WaitForResult", asyncState);
	}

	public void CheckVersionAsyc(string platform, delegate_callBack OnComplete, float timeout = 10){
		IAsyncResult iAsyncResult = null;
		try {
			iAsyncResult = webService.BeginCheckVersion (platform, null, (++asyncState));
		} catch (Exception ex) {
			OnComplete.Invoke(-1);
			return;
		}
		AsyPara asyPara = new AsyPara (asyncState, timeout, OnComplete, iAsyncResult, FunctionCall.CheckVersion);
		AsyParaArray.Instance.Add (asyPara);
		StartCoroutine ("WaitForResult", asyncState);
	}
	
	/// <summary>
	/// Blocking call; the table holds "count" plus one entry per ID keyed by its index, e.g. IDs
	/// {7, 9} give count=2, "0"=7, "1"=9.
	/// </summary>
	public void HasUsedMails(params int[] IDs){
		ClientUse.TableParams mails = new ClientUse.TableParams();
		mails.Add ("count", IDs.Length);
		for (int i = 0; i < IDs.Length; i++) {
			mails.Add(i.ToString(), IDs[i]);
		}
		webService.HasUsedMails (mails.Encode2String_Encrypt());
	}
	
	/// <summary>
	/// Because timeout comes before the params array, HasUsedMailsAsyc(7, 9) sets timeout to 7 and
	/// sends only ID 9.
	/// </summary>
	public void HasUsedMailsAsyc(float timeout = 10f, params int[] IDs){
		IAsyncResult iAsyncResult = null;
		ClientUse.TableParams mails = new ClientUse.TableParams();
		mails.Add ("count", IDs.Length);
		for (int i = 0; i < IDs.Length; i++) {
			mails.Add(i.ToString(), IDs[i]);
		}
		try {
			// A throwing Begin is swallowed here, so the entry is still queued with a null handle
			// and no callback.
			iAsyncResult = webService.BeginHasUsedMails (mails.Encode2String_Encrypt(), null, (++asyncState));
		} catch (Exception ex) {
		}
		AsyPara asyPara = new AsyPara (asyncState, timeout, null, iAsyncResult, FunctionCall.HasUsedMailIncrease);
		AsyParaArray.Instance.Add (asyPara);
		StartCoroutine ("WaitForResult", asyncState);
	}
	
	/// <summary>
	/// userID, password and limit go straight to BeginReceiveMail.
	/// </summary>
	public void ReceiveMailAsyc(int userID, string password, delegate_callBack OnComplete, int limit = 5, float timeout = 10){
		ClientUse.TableParams para = new ClientUse.TableParams();
		para.Add("id", userID);
		para.Add ("password", password);
		
		IAsyncResult iAsyncResult = null;
		try {
			iAsyncResult = webService.BeginReceiveMail(userID, password, limit, null, (++asyncState));
		} catch (Exception ex) {
			OnComplete.Invoke(-1);
			return;
		}
		AsyPara asyPara = new AsyPara (asyncState, timeout, OnComplete, iAsyncResult, FunctionCall.ReceiveMail);
		AsyParaArray.Instance.Add (asyPara);
		StartCoroutine ("WaitForResult", asyncState);
	}
	
	private static Service1 webService = null;
	
	private  MyService(){}

	private static MyService myService;
	private static int thisCount = 0;
	/// <summary>
	/// Per-instance request counter; it only increases, so each queued request gets a distinct key.
	/// </summary>
	private int asyncState;
    /// <summary>
    /// The static count lets only the first instance survive; later ones destroy their GameObject
    /// and leave myService unchanged.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
		thisCount++;
        if (thisCount > 1)
        {
            Destroy(gameObject);
            return;
        }
        myService = this;
    }

	/// <summary>
	/// Blocking registration; a result above zero is treated by callers as the new account ID.
	/// </summary>
	private int Register(string userName, string password){
		ClientUse.TableParams para = new ClientUse.TableParams();
		para.Add("name", userName);
		para.Add ("password", password);
		
		return webService.Register (para.Encode2String_Encrypt());
	}
	
	public void RegisterAsyc(string userName, string password, delegate_callBack OnComplete, float timeout = 10){
		ClientUse.TableParams para = new ClientUse.TableParams();
		para.Add("name", userName);
		para.Add ("password", password);
		
		IAsyncResult iAsyncResult = null;
		try {
			iAsyncResult = webService.BeginRegister (para.Encode2String_Encrypt(), null, (++asyncState));
		} catch (Exception ex) {
			OnComplete.Invoke(-1);
			return;
		}
		AsyPara asyPara = new AsyPara (asyncState, timeout, OnComplete, iAsyncResult, FunctionCall.Register);
		AsyParaArray.Instance.Add (asyPara);
		StartCoroutine ("WaitForResult", asyncState);
	}

	/// <summary>
	/// password_auto is what WaitForResult saves with a newly registered ID, whichever password was
	/// actually sent.
	/// </summary>
	private string userName_auto = string.Empty;
	private string password_auto = string.Empty;
	/// <summary>
	/// Generates fresh credentials, then registers; WaitForResult stores them in PlayerPrefs when
	/// the server returns an ID above zero.
	/// </summary>
	public void RegisterAsyc_auto(delegate_callBack OnComplete, float timeout = 10){
		//get userName and password
		CreateUserNameAndPassword(out userName_auto, out password_auto);
		
		//register
		RegisterAsyc(userName_auto, password_auto, OnComplete, timeout);
	}

	void CreateUserNameAndPassword (out string userName, out string password)
	{
		System.Random ran = new System.Random();
		// Next's upper bound is exclusive, so names range from 100000 to 999999.
		userName = ran.Next(100000, 1000000).ToString();
		password = NextSecureNumber().ToString();
	}

	/// <summary>
	/// Takes 4 random bytes as an unsigned int, reduces it mod 900000 and adds 100000, giving six
	/// digits; e.g. 1000000 → 100000 → 200000.
	/// </summary>
	static int NextSecureNumber()
	{
		byte[] bytes = new byte[4];
		new RNGCryptoServiceProvider().GetBytes(bytes);
		return 100000 + (int)(BitConverter.ToUInt32(bytes, 0) % 900000);
	}

	private void button4_login(string userName, string password){
		ClientUse.TableParams para = new ClientUse.TableParams();
		para.Add("name", userName);
		para.Add ("password", password);
		
		string result = webService.Login (para.Encode2String_Encrypt());
	}
	
	/// <summary>
	/// Private overload taking explicit credentials; the public three-argument version chooses
	/// which credentials to pass here.
	/// </summary>
	private void SubmitSuggestionAsyc(string ID, string password, string suggestion, delegate_callBack OnComplete, float timeout = 10){
		ClientUse.TableParams para = new ClientUse.TableParams();
		para.Add("id", ID);
		para.Add ("password", password);
		para.Add ("suggestion", suggestion);
		
		IAsyncResult iAsyncResult = null;
		try {
			iAsyncResult = webService.BeginSubmitSuggestion (para.Encode2String_Encrypt(), null, (++asyncState));
		} catch (Exception ex) {
			OnComplete.Invoke(-1);
			return;
		}
		AsyPara asyPara = new AsyPara (asyncState, timeout, OnComplete, iAsyncResult, FunctionCall.SubmitSuggestion);
		AsyParaArray.Instance.Add (asyPara);
		StartCoroutine ("WaitForResult", asyncState);
	}

	/// <summary>
	/// These fields hold a single pending suggestion while registration runs, so a second call
	/// before it finishes overwrites them.
	/// </summary>
	delegate_callBack OnComplete_Submit;
	private string password = string.Empty;
	private string suggestion = string.Empty;
	private float submitTimeout = 10;

	/// <summary>
	/// Without a stored ID it registers first and continues in OnRegisterBeforeSubmitSuggestion;
	/// otherwise it submits straight away with the saved credentials.
	/// </summary>
	public void SubmitSuggestionAsyc(string suggestion, delegate_callBack OnComplete, float timeout = 10f){
		string ID = PlayerPrefs.GetString(MyService.USER_ID, string.Empty);
		if(string.IsNullOrEmpty(ID))
		{
			//userName
			string userName = string.Empty;
			CreateUserNameAndPassword(out userName, out password);
			// Copied so that WaitForResult saves this password alongside the ID returned by
			// registration.
			password_auto = password;
			
			//store suggestion
			this.suggestion = suggestion;
			OnComplete_Submit = OnComplete;
			submitTimeout = timeout;

			//register
			RegisterAsyc(userName, password, OnRegisterBeforeSubmitSuggestion, DefaultTimeout);
			return;
		}
		
		string ID_temp = PlayerPrefs.GetString(MyService.USER_ID);
		string password_temp = PlayerPrefs.GetString(MyService.USER_PASSWORD);
		SubmitSuggestionAsyc(ID_temp, password_temp, suggestion, OnComplete, timeout);
	}

	void OnRegisterBeforeSubmitSuggestion (object result)
	{
		// This works because WaitForResult writes PlayerPrefs in the Register case before it
		// invokes this callback.
		int ID = (int)result;
		// A timeout answers 999 without registering, so only an ID that WaitForResult stored counts.
		if(ID <= 0 || PlayerPrefs.GetString(USER_ID) != ID.ToString())
		{
			OnComplete_Submit.Invoke(-1);
			return;
		}

		SubmitSuggestionAsyc (ID.ToString(), password, this.suggestion, OnComplete_Submit, submitTimeout);
	}

	/// <summary>
	/// Blocking version: registers and saves credentials if none are stored, then submits; returns
	/// false when registration yields zero or less.
	/// </summary>
	public bool SubmitSuggestion(string suggestion)
	{
		//get id and password
		string ID = PlayerPrefs.GetString(MyService.USER_ID, string.Empty);
		if(string.IsNullOrEmpty(ID))
		{
			//userName
			System.Random ran = new System.Random();
			string userName = ran.Next(100000, 1000000).ToString();
			string password = NextSecureNumber().ToString();

			//register
			int register_result = Register(userName, password);
			if(register_result <= 0)
				return false;
			PlayerPrefs.SetString(MyService.USER_ID, register_result.ToString());
			PlayerPrefs.SetString(MyService.USER_PASSWORD, password);
		}
		
		//submit suggestion
		string ID_temp = PlayerPrefs.GetString(MyService.USER_ID);
		string password_temp = PlayerPrefs.GetString(MyService.USER_PASSWORD);
		return SubmitSuggestion(ID_temp, password_temp, suggestion);
	}
	
	/// <summary>
	/// Only a server result of 0 counts as success.
	/// </summary>
	private bool SubmitSuggestion(string ID, string password, string suggestion){
		ClientUse.TableParams para = new ClientUse.TableParams();
		para.Add("id", ID);
		para.Add ("password", password);
		para.Add ("suggestion", suggestion);
		
		int result = webService.SubmitSuggestion (para.Encode2String_Encrypt());
		if(result == 0)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// The exception is printed before the callback receives -1.
	/// </summary>
	public void UseGiftCodeAsyc(delegate_callBack OnComplete, string giftCode, bool justCheck = false, string gameName = "moyoomizhen", float timeout = 10){
		IAsyncResult iAsyncResult = null;
		try {
			iAsyncResult = webService.BeginUseGiftCode (gameName, giftCode, justCheck, null, (++asyncState));
		} catch (Exception ex) {
			print (ex);
			OnComplete.Invoke(-1);
			return;
		}
		AsyPara asyPara = new AsyPara (asyncState, timeout, OnComplete, iAsyncResult, FunctionCall.UseGiftCode);
		AsyParaArray.Instance.Add(asyPara);
		StartCoroutine ("WaitForResult", asyncState);
	}
	
	/// <summary>
	/// One queued request: its key, timeout, callback, async handle and which End method finishes
	/// it.
	/// </summary>
	class AsyPara{
		public int asyncState;
		public float timeout = 10;
		public delegate_callBack OnComplete;
		public IAsyncResult iAsyncResult;
		public FunctionCall function;
		public AsyPara(int asyncState, float timeout, delegate_callBack OnComplete, IAsyncResult iAsyncResult, FunctionCall function){
			this.asyncState = asyncState;
			this.timeout = timeout;
			this.OnComplete = OnComplete;
			this.iAsyncResult = iAsyncResult;
			this.function = function;
		}
	}
	
	/// <summary>
	/// Each lookup scans linearly for the first entry whose asyncState matches and returns a
	/// default value when none matches.
	/// </summary>
	class AsyParaArray : List<AsyPara>{
		public void Remove(int state){
			foreach (AsyPara para in this) {
				if(para.asyncState == state)
				{
					// Leaving the loop right after removing avoids continuing to enumerate a list
					// that has just been modified, which would throw.
					this.Remove(para);
					break;
				}
			}
		}

		/// <summary>
		/// A missing entry yields 0, so WaitForResult would time out on its first frame.
		/// </summary>
		public float Timeout(int state){
			foreach (AsyPara para in this) {
				if(para.asyncState == state)
				{
					return para.timeout;
				}
			}
			return default(float);
		}

		public delegate_callBack OnComplete(int state){
			foreach (AsyPara para in this) {
				if(para.asyncState == state)
				{
					return para.OnComplete;
				}
			}
			return null;
		}
		
		public IAsyncResult IAsyncResult(int state){
			foreach (AsyPara para in this) {
				if(para.asyncState == state)
				{
					return para.iAsyncResult;
				}
			}
			return default(IAsyncResult);
		}
		
		public FunctionCall Function(int state){
			foreach (AsyPara para in this) {
				if(para.asyncState == state)
				{
					return para.function;
				}
			}
			// A missing entry yields the first enum value, Register.
			return default(FunctionCall);
		}

		/// <summary>
		/// One list shared by all MyService instances.
		/// </summary>
		public static readonly AsyParaArray Instance = new AsyParaArray();
	}
	
	const float DefaultTimeout = 10;

	
	/// <summary>
	/// Runs once per request and finishes by calling the callback and removing the entry; each
	/// request's entry is removed only here.
	/// </summary>
	IEnumerator WaitForResult(int state){
		IAsyncResult iAsyncResult = null;
		try{
			iAsyncResult =	AsyParaArray.Instance.IAsyncResult(state);
		}catch(Exception ex){
			print(ex);
		}
		float time = 0f;
		// -1 marks "not timed out"; it is still -1 afterwards if the handle was null or the call
		// completed.
		object result = -1;
		if(iAsyncResult != null)
		{
		// Checks completion once per frame; the elapsed time grows by Time.deltaTime after each
		// yield.
		while (iAsyncResult.IsCompleted == false) {
			yield return 0;
			time += Time.deltaTime;
			// With the default 10 s at 60 fps (deltaTime about 0.0167), the wait gives up after
			// roughly 600 frames.
			if(time > AsyParaArray.Instance.Timeout(state)){
				// Passes the same state number that was handed to the Begin call.
				webService.CancelAsync(state);
				result = 999;
				break;
			}
		}
		}
		
		// Only a request that did not time out is ended; a 999 result skips the End calls.
		if(((int)result) == -1)
		{	
			FunctionCall fc = AsyParaArray.Instance.Function(state);
			try{
				switch (fc) {
					case FunctionCall.SubmitChannel:
					{
						result = webService.EndSubmitChannelInfo (iAsyncResult);
					}
						break;
					case FunctionCall.Register:
					{
						result = webService.EndRegister(iAsyncResult);
						int id = (int)result;
						if(id > 0)
						{
							print ("+++++id: " + id);
							// The password saved here is password_auto, not necessarily the one
							// passed to RegisterAsyc.
							PlayerPrefs.SetString(USER_ID, id.ToString());
							PlayerPrefs.SetString(USER_PASSWORD, password_auto);
						}
					}
						break;
					case FunctionCall.UseGiftCode:
					{
						result = webService.EndUseGiftCode(iAsyncResult);
					}
						break;
					case FunctionCall.SubmitSuggestion:
					{
						result = webService.EndSubmitSuggestion(iAsyncResult);
					}
						break;
					case FunctionCall.ReceiveMail:
					{
						result = webService.EndReceiveMail(iAsyncResult);
					}
						break;
					case FunctionCall.HasUsedMailIncrease:
					{
						// The return value is not kept, so result stays -1 for this request kind.
						webService.EndHasUsedMails(iAsyncResult);
					}
						break;
					case FunctionCall.CheckVersion:
					{
						result = webService.EndCheckVersion(iAsyncResult);
					}
						break;
				}
			}catch(Exception ex){
				// Any failure inside an End call, including the int cast in the Register case,
				// reports -1.
				result = -1;
			}
		}

		// The callback is looked up before Remove, because the entry is gone afterwards.
		if(AsyParaArray.Instance.OnComplete(state) != null)
			AsyParaArray.Instance.OnComplete(state)(result);
		AsyParaArray.Instance.Remove(state);
	}
}
