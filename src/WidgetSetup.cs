/*
 * Pause and retry menu. Show pauses the game through Auxfun.gm and Hide resumes it. Return,
 * Restart and Replay spend a red heart when one is left; with none, Replay offers one for 5
 * diamonds through BuyProps, or the store through EnterStore, which reruns Restart. Level loads go
 * through AsyncLoading, either to main or to sceneName.
 */
using UnityEngine;
using System;
using ClientUse;

public class WidgetSetup : WidgetWindowBase
{
    
	
	public const string sceneName = "mianPiont";
	public static WidgetSetup Instance;
	
		
	protected override void Awake ()
	{
		
		base.Awake ();
		 
        Auxfun.ws =Instance = this;
    }
	
	
	
	public void OpenWeb(){
		
		
		Application.OpenURL("http://www.gamestudio.example");
	}
	
	public override void Show (){
			
		// Inside a level, the menu will not open over a pause already in progress or over a
		// finished game.
		if (Application.loadedLevelName.CompareTo ("main") != 0) {
            if (Auxfun.gm.gamePause || CheckWin.Instance.isGameOver)
                return;
        }
		
		
		
		if(Auxfun.gm != null)
			Auxfun.gm.gamePause = true;
		
		
		
		base.Show ();
	}
	
	public override void Hide ()
	{
    	if(Auxfun.gm != null)	
    		Auxfun.gm.gamePause = false;   
        base.Hide ();
    }
    public void Return ()
    {
		if(RedHeart.Instance.Count > 0)
			RedHeart.Instance.Deduct();
		
		Leave();
    }
    // Back to "main" with no heart taken, as after a finished level.
    public void Leave ()
    {
		UiMqnger.data.Save();
		
        Time.timeScale = 1;
		
		AsyncLoading.Instance.AsyncLoad("main");
		
    }
    public void Restart ()
    {
		
		
		
		if(RedHeart.Instance.Count > 0){
			Time.timeScale = 1;
			RedHeart.Instance.Deduct();
			UiMqnger.data.Save();
		}
		
		// Replay checks the heart count again after the deduction above.
		Replay();
	}
	// Reloads the level while a heart remains, else offers one for diamonds or the store.
	public void Replay ()
	{
		if(RedHeart.Instance.Count > 0){
			AsyncLoading.Instance.AsyncLoad(sceneName);
		}
		
		else{
			
			Instance.Hide();
			
			if(UiMqnger.data.money >= 5){
				ContainerWidgets.Instance.CenterMessageWithMask(TitleItem.RedHeart,"没有红心了，5个钻石买颗[dd5533]红心[-]继续吧？","好   的","算   了",BuyProps,null);
				
			}
			else{
				ContainerWidgets.Instance.CenterMessageWithMask(TitleItem.RedHeart,"没有红心了，您的钻石不够购买红心，要进入商城吗？","好   的","算   了",EnterStore,null);
			}
			
		}
		
		
	}
	
	
	public void BuyProps(){
		
		
		if(UiMqnger.data.money >= 5){
			
			// Takes 5 from money and shows the new total through Auxfun.uim.
			Auxfun.uim.MeonyNum = UiMqnger.data.money -= 5;
			
			RedHeart.Instance.BuyOne();
			
			AsyncLoading.Instance.AsyncLoad(sceneName);
		}
		
		
		
	}
	
	void EnterStore(){
		
		
		ContainerWidgets.Instance.ShowDemondStore(Restart);
		
		
	}
	
	
	
	public void LoadGame(){
		
		// Grants a heart without any money check, then loads the level.
		RedHeart.Instance.BuyOne();
		
		AsyncLoading.Instance.AsyncLoad(sceneName);
		
	}
	
	
	
}
