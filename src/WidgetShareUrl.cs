/*
 * Opens like any window, except that it shows an error message and stays closed when the network
 * is unreachable.
 */
using UnityEngine;

public class WidgetShareUrl : WidgetWindowBase {

	public static WidgetShareUrl Instance;
	protected override void Awake(){
		base.Awake();
		
		Instance = this;
	}
	
	public override void Show (){
	
		if(!NetTime.NetReachable){
			ContainerWidgets.Instance.CenterMessageWithMask("连接服务器失败了，请稍候再试！");
			return;
		}
		
		base.Show();
		
	}
}
