/*
 * Shows and stores the player's avatar, name and account numbers. The Photo and PlayerName setters
 * update the UI and write PlayerPrefs immediately. GetPlayerInfo loads all of these values and,
 * when the stored ID is 0, starts automatic registration, whose callback rereads the ID and key
 * and refreshes the labels.
 */
using UnityEngine;
using System;

public class WidgetPlayerInfo : WidgetWindowBase {
	
	const string currentPhotoKey = "CurrentPhoto";
	const string playerNameKey = "PlayerCustomName"; 
	
	
	
	public UIButton buttonPhoto,buttonPlayerInfo;
	public TweenScale tweenPhotos;
	public UIInput inputBox;
	public UILabel labelId,labelKey;
	
	public static WidgetPlayerInfo Instance;
	
	public WidgetMail widgetMail;
	
	
	int photo;
	string playerName;
	
	int id;
	int idKey;
	
	
	public int Photo{
		
		get{
			return photo;
		}
		set{
			
			photo = value;
			
			// The int is converted to a PhotoNames member name, which is used as the sprite name.
			// OnSelect parses the sprite name back, so the sprite names must match the enum
			// members.
			string spriteName = ((PhotoNames)value).ToString();
			
			buttonPhoto.normalSprite = spriteName;
			buttonPhoto.GetComponent<UISprite>().spriteName = spriteName;
			
			buttonPlayerInfo.normalSprite = spriteName;
			buttonPlayerInfo.GetComponent<UISprite>().spriteName = spriteName;
			
			PlayerPrefs.SetInt(currentPhotoKey,value);
		}
		
	}
	
	public string PlayerName{
		
		get{
			return playerName;
		}
		set{
			playerName = value;
			
			inputBox.value = value;
			
			PlayerPrefs.SetString(playerNameKey,value);
		}
		
	}
	
	
	protected override void Awake(){
		
		base.Awake();
		
		Instance = this;
		
	}
	
	
	
	
	public int Id{
		
		get{
			return id;
		}
		
	}
	
	
	public int IdKey{
		
		get{
			return idKey;
		}
	}
	
	
	
	
	public void OnSelect(GameObject o){
		
		tweenPhotos.Toggle();
		
		Photo = (int)Enum.Parse(typeof(PhotoNames),o.GetComponent<UISprite>().spriteName);
		
	}
	
	public void ChangePlayerName(GameObject o){
		
		PlayerName = o.GetComponent<UIInput>().value;
		
	}
	
	
	public void GetPlayerInfo(){
		
		
		Photo = PlayerPrefs.GetInt(currentPhotoKey,0);
		PlayerName = PlayerPrefs.GetString(playerNameKey,"魔娱迷阵玩家");
		
		
		// Both values are stored as strings and parsed to int, and a missing key gives 0, which is
		// treated as not registered.
		id = int.Parse(PlayerPrefs.GetString("USER_ID","0"));
		idKey = int.Parse(PlayerPrefs.GetString("USER_PASSWORD","0"));
		
		
		
		
		
		SetPlayerInfos();
		
		if(Id == 0){
			
			MyService.Instance.RegisterAsyc_auto(OnResisterAsycComplete);
		}
		
		
		
	}
	
	
	void OnResisterAsycComplete(object o){
		
		id = int.Parse(PlayerPrefs.GetString("USER_ID","0"));
		idKey = int.Parse(PlayerPrefs.GetString("USER_PASSWORD","0"));
		
		SetPlayerInfos();
	}
	
	
	void SetPlayerInfos(){
		
		// A value of 0 in either field shows a placeholder text instead of the number.
		labelId.text = id == 0 ? "尚未注册" : "ID：" + id.ToString();
		labelKey.text = idKey == 0 ? "联网后自动注册" : "身份码：" + idKey.ToString();
		
		
	}
	
	
	
	
	
	
	
	
}
