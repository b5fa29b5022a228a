/*
 * Feedback window: Show opens only while the network is reachable, and SendSuggestion checks the
 * text, prefixes the stored player name and submits it.
 */
using UnityEngine;

public class WidgetMes : WidgetWindowBase {

	public bool TestFunctionOn = false;
	
	
	public static WidgetMes Instance;
	
	
	public UIInput input;
	
	
	protected override void Awake(){
		
		base.Awake();
		
		Instance = this;
	}
	
	public override void Show (){
		
		
		if(!NetTime.NetReachable){
			
			ContainerWidgets.Instance.CenterMessageWithMask("连接服务器失败了，请稍后再试！");
			
			return;
		}
		
		
		
		base.Show();
		
	}
	
	public void SendSuggestion(){
		
		string mes = input.value;
		
		if(string.IsNullOrEmpty(mes.RemoveSpaceAndReturn())){
			
			ContainerWidgets.Instance.CenterMessage("亲，[dd5533]空白消息[-]可不能发送哦！");
			return;
		}
		
		
		// Spaces and returns are stripped before counting, so at least 6 other characters are
		// required.
		if(mes.RemoveSpaceAndReturn().Length < 6){
			
			ContainerWidgets.Instance.CenterMessage("亲，您的意见不能少于[dd5533]6[-]个字符哦！");
			return;
		}
		
		
		// Uses the same preference key that WidgetPlayerInfo uses for the player name.
		string playerName = PlayerPrefs.GetString("PlayerCustomName","NoName");
		
		
		mes = playerName + ":" + mes;
		
		
		MyService.Instance.SubmitSuggestionAsyc(mes,OnComplete);
		
		// The window closes and reports success straight away, without waiting for OnComplete.
		Hide();
		
		ContainerWidgets.Instance.CenterMessage("亲，您的意见已经[dd5533]成功[-]发送了！");
		
		input.value = string.Empty;
		
	}
	
	
	void OnComplete(object o){
		
	}
	
}
