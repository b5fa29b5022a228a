/*
 * Handles gift code redemption. GetGift checks the text in the child UIInput and sends a valid
 * code to the service asynchronously, with UseSeccess as the callback. A loading overlay stays up
 * until that callback hides it and reports the outcome.
 */
using UnityEngine;

public class WidgetGift : WidgetWindowBase {
    public static WidgetGift Instance;
    
    private UIInput input;

    protected override void Awake () {
        base.Awake ();
        
        Instance = this;
        // Takes the first UIInput found under this object, and GetGift reads its value.
        input = GetComponentInChildren<UIInput>();
    }
	
	public void GetGift() {
        if (string.IsNullOrEmpty(input.value)) {
            ContainerWidgets.Instance.CenterMessage("请输入礼品码再试！", 1f);
            return;
        }
        
        // Any code whose length is not 16 is rejected locally without contacting the service.
        if (input.value.Length != 16) {
            ContainerWidgets.Instance.CenterMessage("礼品码错误，请重新输入！", 1f);
            return;
        }
        
        MyService.Instance.UseGiftCodeAsyc(UseSeccess, input.value, false, "YOUR_GIFT_APP_ID", 10f);
        
        AsyncLoading.Instance.Show("正在验证礼品码...");
    }
    
    private void UseSeccess(object o) {
        AsyncLoading.Instance.Hide();
        
        // The result must be a boxed int. Each known code shows its own message, and unlisted
        // codes get the same message as -1.
        switch ((int)o)
        {
            // 网络环境存在问题
            case -1:
                ContainerWidgets.Instance.CenterMessage("连接服务器失败了，请稍后再试！", 1f);
                return;
            //成功
            case 0:
                // Success closes the window, drops 16 each of item types 0 to 3, and calls Raffle
                // with 16 for four names.
                Hide();
                WidgetDropItems.Instance.Drop(new Items(0,16), new Items(1,16), new Items(2,16), new Items(3,16));
                Auxfun.pm.Raffle("moping", 16);
                Auxfun.pm.Raffle("daoju_yugou", 16);
                Auxfun.pm.Raffle("daoju_yuer", 16);
                Auxfun.pm.Raffle("daoju_shijian", 16);
                ContainerWidgets.Instance.CenterMessageWithMask("恭喜你成功打开[dd5533]星辰大礼包[-]，获得[55dd33]魔剂[-][dd5533]16[-]个，[55dd33]鱼钩[-][dd5533]16[-]个，[55dd33]鱼饵[-][dd5533]16[-]个，[55dd33]加时器[-][dd5533]16[-]个！", 2f);
                return;
            // 该礼品码已经被使用了
            case 1:
                ContainerWidgets.Instance.CenterMessage("该礼品码已被使用，请重新输入！", 1f);
                return;
            //并未发现该礼品码
            case 2:
                ContainerWidgets.Instance.CenterMessage("该礼品码不存在，请重新输入！", 1f);
                return;
            case 3:
                ContainerWidgets.Instance.CenterMessage("该礼品码不能在[dd5533]《魔鱼迷阵》[-]中使用，请重新输入！", 1f);
                return;
            default:
                ContainerWidgets.Instance.CenterMessage("连接服务器失败了，请稍后再试！", 1f);
                return;
        }
        
    }
}
