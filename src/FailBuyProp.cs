/*
 * Runs the revive offer that CheckWin starts when a level fails but a revive is allowed. It waits
 * for the board to settle, then opens one confirm dialog whose buttons call back into this class.
 * The chosen payment kind is kept in option between the dialog and the callback. Declining, or
 * having no way to pay, hands over to CheckWin.GameFail.
 */
using UnityEngine;
using System.Collections;

public class FailBuyProp : MonoBehaviour {
	public static FailBuyProp Instance{get;private set;}
	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Read by the button callbacks, so it must be set before the dialog that uses it opens.
	/// </summary>
	PropOptionWhenFail option;

	public IEnumerator UseingProp(bool isFailedBySpecialMode, FailBySpecialMode failedBySpecial){
		//---- 先打开道具使用层
		yield return new WaitForSeconds(0.2f);
		// In special-mode failures the label is shown with empty text; the dialog below carries
		// the cause instead.
		Auxfun.pm.message.gameObject.SetActive(true);
		if(WinData.Instance.isTimeLimitGame){
			if(isFailedBySpecialMode)	Auxfun.pm.message.text = string.Empty;
			else Auxfun.pm.message.text = "没时间了";
		}else if(WinData.Instance.isMoveLimitGame){
			if(isFailedBySpecialMode)	Auxfun.pm.message.text = string.Empty;
			else Auxfun.pm.message.text = "没步数了";
		}
		
		// Polls every 0.5 seconds until pieces stop moving and the board's move check finishes, so
		// the dialog does not open during an animation.
		while(Auxfun.gm.priceMove){
			yield return new WaitForSeconds(0.5f);
		}
		//----  解决问题：在消除结束后还会出现准备转动画”
		while(! Auxfun.gm.checkedPossibleMove){
			yield return new WaitForSeconds(0.5f);
		}
		
		if(isFailedBySpecialMode){
			string strByMode = string.Empty;
			if(WinData.Instance.isMoveLimitGame){
				strByMode = "并增加3步";
			}else if(WinData.Instance.isTimeLimitGame){
				strByMode = "并增加9秒";
			}
			
			string cause = string.Empty;
			TitleItem title = TitleItem.Demond;
			// An unhandled cause leaves the cause text empty and the Demond title.
			switch (failedBySpecial) {
				case FailBySpecialMode.Bomb: 	cause = "炸弹爆炸，游戏结束，"; title = TitleItem.BombFish;break;
				case FailBySpecialMode.Insect: 	cause = "逆袭者逆袭成功，游戏结束，"; title = TitleItem.InsectFish;break;
				case FailBySpecialMode.Virus: 	cause = "病毒蔓延失控，游戏结束，"; title = TitleItem.VirusFish;break;
				default: 	print("not deal with " + failedBySpecial); break;
			}
			// Offer order: 5 diamonds if the player has them. Otherwise the IsAppStoreVersion flag
			// fails the level at once; otherwise the Money option leads to buying.
			if(UiMqnger.data.money >= 5){
				option = PropOptionWhenFail.Diamond;
				ContainerWidgets.Instance.CenterMessageWithMask(title,
				                                                cause + "[dd5533]5钻[-]复活" + strByMode + "继续游戏吧？", "好   的","算   了",
				                                                PayForRelive, NoUse);
			}else if(AppStoreVersion.Instance.IsAppStoreVersion){
				NoUse();
			}else {
				option = PropOptionWhenFail.Money;
				ContainerWidgets.Instance.CenterMessageWithMask(title,
				                                                cause + "需要5颗钻石复活，进入商城购买，继续游戏吧？", "好   的","算   了",
				                                                PayForRelive, NoUse);
			}
		}else if(WinData.Instance.isTimeLimitGame){
			// Each limit mode prefers an owned prop, then 5 diamonds, then the same
			// IsAppStoreVersion check, then the Money option. The accept button uses the mode's
			// prop in every case, and option tells it how to pay.
			if(UiMqnger.data.propsNum[(int)PropsName.daoju_shijian] >= 1){
				option = PropOptionWhenFail.Prop;
				ContainerWidgets.Instance.CenterMessageWithMask(TitleItem.TimeAdder,
				                                                "时间用尽了，用个[dd5533]加时器[-]继续游戏吧？","好   的","算   了",
				                                                UseClock, NoUse);
			}else if(UiMqnger.data.money >= 5){
				option = PropOptionWhenFail.Diamond;
				ContainerWidgets.Instance.CenterMessageWithMask(TitleItem.TimeAdder,
				                                                "时间用尽了，5钻买个[dd5533]加时器[-]继续游戏吧？","好   的","算   了",
				                                                UseClock, NoUse);
			}else if(AppStoreVersion.Instance.IsAppStoreVersion){
				NoUse();
			}else {
				option = PropOptionWhenFail.Money;
				ContainerWidgets.Instance.CenterMessageWithMask(TitleItem.TimeAdder,
				                                                "时间用尽了，没有复活需要的道具加时器或5颗钻石，进入商城购物？","好   的","算   了",
				                                                UseClock, NoUse);
			}
		}else if(WinData.Instance.isMoveLimitGame){
			if(UiMqnger.data.propsNum[(int)PropsName.daoju_yuer] >= 1){
				option = PropOptionWhenFail.Prop;
				ContainerWidgets.Instance.CenterMessageWithMask(TitleItem.Bait,
				                                                "步数用完了，用个[dd5533]鱼饵[-]继续游戏吧？","好   的","算   了",
				                                                UseBait, NoUse);
			}else if(UiMqnger.data.money >= 5){
				option = PropOptionWhenFail.Diamond;
				ContainerWidgets.Instance.CenterMessageWithMask(TitleItem.Bait,
				                                                "步数用完了，5钻买个[dd5533]鱼饵[-]继续游戏吧？","好   的","算   了",
				                                                UseBait, NoUse);
			}else if(AppStoreVersion.Instance.IsAppStoreVersion){
				NoUse();
			}else {
				option = PropOptionWhenFail.Money;
				ContainerWidgets.Instance.CenterMessageWithMask(TitleItem.Bait,
				                                                "步数用完了，没有复活需要的道具鱼饵或5颗钻石，进入商城购物？","好   的","算   了",
				                                                UseBait, NoUse);
			}
		}
		yield return null;
	}

	//  加时器	prop type == 2
	public void UseClock(){
		// Passes the timer prop, the payment kind chosen above and the matching product for
		// buying.
		Auxfun.pm.usePropForLose(Auxfun.pm.allprops[(int)PropsName.daoju_shijian], option, IAPProductEnum.Timer);
	}
	//  鱼饵		prop type == 0
	public void UseBait(){
		Auxfun.pm.usePropForLose(Auxfun.pm.allprops[(int)PropsName.daoju_yuer], option, IAPProductEnum.Bait);
	}
	// 'go on fail' way of 'no prop'  	GameFail()
	public void NoUse(){
		// Clears stopFall before failing; GameFail runs as a coroutine on this component, not on
		// CheckWin.
		Auxfun.gm.stopFall = false;
		StartCoroutine(CheckWin.Instance.GameFail());
	}

	private void PayForRelive(){
		Auxfun.pm.PayForRelive(option);
	}
}
