/*
 * Wires UI buttons to login and purchase actions. The QQ and WeChat login buttons are hidden
 * whenever the saved login flag reads "true". Login requests go to the current Android activity's
 * Login method with a channel code. BuyInGame spends diamonds from the saved money or, if there
 * are too few, opens the diamond store with a message.
 */
using UnityEngine;
public class AndroidUnity : MonoBehaviour 
{
	public GameObject buttonQQ;
	public GameObject buttonWX;
	void Start()
	{
		
		// The default "false" keeps both login buttons visible until a successful login has been
		// saved once.
		if(PlayerPrefs.GetString("login", "false") =="true")
		{
			buttonQQ.SetActive(false);
			buttonWX.SetActive(false);
		}
		
	}
	
	public void Buy(GameObject button) 
	{
		BuyItems.Instance.Buy(button);
	}
	
	public void QQLogin()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			jo.Call("Login",0);//(channelcode 0是qq 1是微信)
		}
	}
	public void WXLogin()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			jo.Call("Login",1);//(channelcode 0是qq 1是微信)
		}
		
	}
	public void Handler_LoginSucceed(string info)
	{
		PlayerPrefs.SetString("login","true");
		buttonQQ.SetActive(false);
		buttonWX.SetActive(false);
	}
	
	public void BuyInGame(GameObject button)
	{
		BuyInfo buyInfo = button.GetComponent<BuyInfo>();
		
		if(UiMqnger.data.money >= buyInfo.price)
		{
			// In this chained assignment the UI counter MeonyNum is reduced first and data.money
			// takes that result, e.g. a counter of 100 and a price of 30 leave both at 70.
			UiMqnger.data.money = Auxfun.uim.MeonyNum -= buyInfo.price;
			Auxfun.pm.Raffle(buyInfo.mname.ToString(),buyInfo.num);
			UiMqnger.data.Save();
		}
		
		else
		{
			
			
			if(WidgetBuy.Instance != null)
			{
				WidgetBuy.Instance.Hide();
			}
			ContainerWidgets.Instance.ShowDemondStore();
			ContainerWidgets.Instance.CenterMessage("钻石不足无法购买，请充值",1);
		
		}
	}
	
}
