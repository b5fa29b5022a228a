/*
 * Provides an on-screen test panel that drives the game service in two ways. Text fields feed
 * name, password, ID, score, suggestion and third-party values into blocking calls on its own
 * client. Those calls send TableParams encoded with encryption and print the decoded replies.
 * Other buttons go through MyService.Instance and report via callbacks that print results or read
 * PlayerPrefs.
 */
using ClientUse;
using UnityEngine;
using System.Collections;
using LitJson;

public class Test_webService_match3 : MonoBehaviour {

	/// <summary>
	/// A separate client from the one MyService shares, so blocking calls here do not touch
	/// MyService's request queue.
	/// </summary>
	private Service1 service;
	private string userName =string.Empty;
	private string password =string.Empty;
	private string ID =string.Empty;
	private string score =string.Empty;
	private string thirdPartID =string.Empty;
	private string thirdPartSDK =string.Empty;
	private string suggestion =string.Empty;

	/// <summary>
	/// Decodes without decryption and reads only the first mail, so an empty list throws at index
	/// 0.
	/// </summary>
	private void OnReceiveMail(object result){
		
		ArrayList tableList = ClientUse.TableParams.DecodeFromString2ArrayList_noEncypt(result.ToString());
		
			Hashtable table = (Hashtable)tableList[0];
			Hashtable items = (Hashtable)table["items"];
			// item1 must parse as an int, otherwise int.Parse throws.
			int item1 = int.Parse(items["item1"].ToString());
			string title = table["title"].ToString();
			print ("item1: " + item1 + " title: " + title);
	}
	
	private void OnCheckGiftCode(object response){
		
		// Used both for gift-code and suggestion results; each holds an int (-1, 999 or the
		// server's value).
		int result = (int)response;
		print ("final result: " + result);
		
		// A cube is added to the scene each time this callback runs.
		GameObject cube = GameObject.CreatePrimitive (PrimitiveType.Cube);
	}

	private void OnRegisterAsy(object result){
		// By the time this runs, WaitForResult has already saved any new ID, so these reads show
		// the fresh account.
		print("id: " + PlayerPrefs.GetString(MyService.USER_ID));
		print("password: " + PlayerPrefs.GetString(MyService.USER_PASSWORD));
	}

	/// <summary>
	/// Builds the client URL from MyService.ServerUrl, matching the address MyService uses.
	/// </summary>
	void Start () {
		if(service == null)
		{
			service = new Service1();
			service.Url = MyService.ServerUrl + "/Service1.asmx";
		}
	}
	
	/// <summary>
	/// Immediate-mode GUI rebuilt every frame; the text fields write back into the fields above,
	/// which the button handlers read.
	/// </summary>
	void OnGUI(){
		GUILayout.BeginArea(new Rect(200, 10, 180, 300));
		GUILayout.Label("userName");
		userName = GUILayout.TextField (userName);
		GUILayout.Label("password");
		password = GUILayout.TextField (password);
		GUILayout.EndArea();


		GUILayout.BeginArea(new Rect(400, 10, 180, 300));
		GUILayout.Label ("ID");
		ID = GUILayout.TextField (ID);
		GUILayout.Label("score");
		score = GUILayout.TextField (score);
		GUILayout.Label("suggestion");
		suggestion = GUILayout.TextField (suggestion);
		GUILayout.EndArea();

		GUILayout.BeginArea(new Rect(600, 10, 180, 300));
		GUILayout.Label ("thirdPartID");
		thirdPartID = GUILayout.TextField (thirdPartID);
		GUILayout.Label("thirdPartSDK");
		thirdPartSDK = GUILayout.TextField (thirdPartSDK);
		GUILayout.EndArea();


		if(GUILayout.Button("hello", GUILayout.Width(150))){
			button3_hello();
		}
		if(GUILayout.Button("showTable", GUILayout.Width(150))){
			button2_showTable();
		}
		if(GUILayout.Button("GetRank", GUILayout.Width(150))){
			button5_getRank();
		}

		// Each label names the fields that the button below reads.
		GUILayout.BeginArea(new Rect(10, 150, 300, 500));
			GUILayout.Label ("thirdPartID thirdPartSDK name");
			if(GUILayout.Button("thirdPartLogin", GUILayout.Width(150))){
				button7_thirdPartLogin();
			}
		GUILayout.Space(5);
			GUILayout.Label ("id password score");
			if(GUILayout.Button("UploadScore", GUILayout.Width(150))){
				button6_upLoadScore();
			}
		GUILayout.Space(5);
			GUILayout.Label ("id password suggestion");
			if(GUILayout.Button("submitSuggestion", GUILayout.Width(150))){
				button9_submitSuggestion();
			}
		GUILayout.Space(5);
			GUILayout.Label ("name password");
			if(GUILayout.Button("register", GUILayout.Width(150))){
				button1_register();
			}
		GUILayout.Space(5);
			GUILayout.Label ("name password");
			if(GUILayout.Button("login", GUILayout.Width(150))){
				button4_login();
			}
		GUILayout.Space(5);

		if(GUILayout.Button("CheckGiftCode", GUILayout.Width(150))){
			//giftCode
			MyService.Instance.UseGiftCodeAsyc(OnCheckGiftCode, "1234123412341234");
		}
		GUILayout.Space(5);
				if(GUILayout.Button("submitSuggestionAsyc", GUILayout.Width(150))){
					// Goes through the register-then-submit path when no ID is stored yet.
					MyService.Instance.SubmitSuggestionAsyc("很好玩！！！", OnCheckGiftCode);
				}
		GUILayout.Space(5);
				if(GUILayout.Button("PlayerPrefs.DeleteAll", GUILayout.Width(150))){
					// Prints the stored ID before clearing all PlayerPrefs, so the next suggestion
					// or registration creates a new account.
					print(PlayerPrefs.GetString ("USER_ID"));
					PlayerPrefs.DeleteAll ();
				}
		GUILayout.Space(5);
				if(GUILayout.Button("RegisterAsyc_auto", GUILayout.Width(150))){
		MyService.Instance.RegisterAsyc_auto (OnRegisterAsy);
				}
		GUILayout.Space(5);
				if(GUILayout.Button("ReceiveMailAsyc", GUILayout.Width(150))){
					// Requests up to the default limit of 5 mails.
					MyService.Instance.ReceiveMailAsyc (31, "pp", OnReceiveMail);
				}
		GUILayout.EndArea();
	}

	void button3_hello ()
	{
		string result = service.HelloWorld();
		print(result);
	}

	void button2_showTable ()
	{
		string encrypted_str = service.ShowTable();
		// The reply is decrypted into a list of tables, then each is re-encoded without encryption
		// for printing.
		ArrayList tableList = ClientUse.TableParams.DecodeFromString2ArrayList_Encypt(encrypted_str);
		foreach (Hashtable table in tableList) {
			TableParams para = new TableParams(table);
			print(para.Encode2String_noEncypt());
		}
	}
	
	void button1_register ()
	{
		ClientUse.TableParams para = new ClientUse.TableParams();
		para.Add("name", userName);
		para.Add ("password", password);

		// Prints the raw int; MyService treats a value above zero as a new ID.
		int result = service.Register(para.Encode2String_Encrypt());
		print (result);
	}

	void button4_login ()
	{
		ClientUse.TableParams para = new ClientUse.TableParams();
		para.Add("name", userName);
		para.Add ("password", password);

		string result = service.Login (para.Encode2String_Encrypt());
		// An empty or null reply counts as failure; otherwise it is decrypted into one table.
		if(result == string.Empty || result == null)
		{
			print("login failed!");
		}
		else
		{
			TableParams table = ClientUse.TableParams.DecodeFromString_Encypt (result);
			print(table.Encode2String_noEncypt ());
		}
	}

	void button5_getRank ()
	{
		ClientUse.TableParams para = new ClientUse.TableParams();
		// Asks the server for 20 entries.
		para.Add("limit", 20);

		string encrypted_str = service.GetRank(para.Encode2String_Encrypt ());
		ArrayList tableList = ClientUse.TableParams.DecodeFromString2ArrayList_Encypt(encrypted_str);
		foreach (Hashtable table in tableList) {
			TableParams temp = new TableParams(table);
			print(temp.Encode2String_noEncypt());
		}

	}
	
	void button6_upLoadScore ()
	{
		// int.Parse throws if the ID or score field is empty or not a number.
		int IDInt = int.Parse(ID);
		int scoreInt = int.Parse(score);

		ClientUse.TableParams para = new ClientUse.TableParams();
		para.Add("id", IDInt);
		para.Add ("password", password);
		para.Add ("score", scoreInt);
		
		int result = service.UploadScore(para.Encode2String_Encrypt());
		// A result of 0 means success.
		print(result == 0 ? "UploadScore success!" : "UploadScore failed!");
	}
	
	void button7_thirdPartLogin ()
	{
		ClientUse.TableParams para = new ClientUse.TableParams();
		para.Add("thirdPartID", thirdPartID);
		para.Add ("thirdPartSDK", thirdPartSDK);
		para.Add ("name", userName);
		
		// Same reply handling as login: empty or null means failure.
		string result = service.DoSdkLogin(para.Encode2String_Encrypt());
		if(result == string.Empty || result == null)
		{
			print("login failed!");
		}
		else
		{
			print(TableParams.DecodeFromString_Encypt(result).Encode2String_noEncypt());
		}
	}

	void button9_submitSuggestion ()
	{
		ClientUse.TableParams para = new ClientUse.TableParams();
		// The ID goes as the raw text field string, unlike UploadScore, which parses it to an int.
		para.Add("id", ID);
		para.Add ("password", password);
		para.Add ("suggestion", suggestion);
		
		int result = service.SubmitSuggestion(para.Encode2String_Encrypt());
		print(result + (result == 0 ? "SubmitSuggestion success!" : "SubmitSuggestion failed!"));
	}
}
