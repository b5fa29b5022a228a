// The main scene's store screens (store with its shop, buy, pay way) and the sign-in buttons of
// AndroidUnity, as ContainerWidgets needs them.
using UnityEngine;
using UnityHost;

public static partial class Scenes
{
    static void BuildMainStore(ContainerWidgets cw, GameObject anchor, GameObject ui, GameObject bottom)
    {
        WidgetStore store = Window<WidgetStore>("Store", anchor);
        GameObject shop = Obj("Shop", store.gameObject);
        GameObject[] pages = { Obj("Items", shop), Obj("Diamonds", shop), Obj("Package", shop) };
        Set(store.widgetshop = shop.AddComponent<WidgetShop>(), "pages", pages);
        Set(cw, "widgetStore", store);
        Button("Store", bottom, cw, "ShowItemStore");
        Set(cw, "widgetBuy", Window<WidgetBuy>("Buy", anchor));
        WidgetPayWay payWay = Window<WidgetPayWay>("PayWay", anchor);
        foreach (PayWay way in new[] { PayWay.Telecom, PayWay.Unicom, PayWay.Mobile })
        {
            GameObject b = Button(way.ToString(), payWay.gameObject, payWay, "OnSelectPayWay", false);
            b.GetComponent<UIButton>().onClick[0].parameters = new[] { new EventDelegate.Parameter(b, null) };
            Set(b.AddComponent<PayWaySelectButton>(), "payway", way);
            Set(payWay, "button" + way, b);
        }
        Set(cw, "widgetPayway", payWay);
        GameObject login = Obj("Login", ui);
        AndroidUnity android = login.AddComponent<AndroidUnity>();
        android.buttonQQ = Button("QQ", login, android, "QQLogin");
        android.buttonWX = Button("WX", login, android, "WXLogin");
        Engine.LoginReceiver = login;
    }
}
