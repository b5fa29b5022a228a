// The main scene's store screens (the store with its shop tabs, the item buy window, the pay way
// window), the payment channels' holder, and AndroidUnity with its sign-in buttons, as
// ContainerWidgets and the store's buttons need them.
using UnityEngine;
using UnityHost;

public static partial class Scenes
{
    static void BuildMainStore(ContainerWidgets cw, GameObject anchor, GameObject ui, GameObject bottom)
    {
        GameObject login = Obj("Login", ui);
        AndroidUnity android = login.AddComponent<AndroidUnity>();
        android.buttonQQ = Button("QQ", login, android, "QQLogin");
        android.buttonWX = Button("WX", login, android, "WXLogin");
        Engine.LoginReceiver = login;
        Store(cw, anchor, android);
        Button("Store", bottom, cw, "ShowItemStore");
    }

    /// <summary>
    /// The store, buy and pay way windows of a scene's ContainerWidgets, their buttons calling android,
    /// and the payment channels' holder (IAP).
    /// </summary>
    static void Store(ContainerWidgets cw, GameObject anchor, AndroidUnity android)
    {
        Obj("IAP", anchor).AddComponent<IAP_Creator_Mono>();
        WidgetBuy buy = Window<WidgetBuy>("Buy", anchor);
        GameObject w = buy.gameObject;
        Set(Set(buy, "icon", Obj("Icon", w).AddComponent<UISprite>()), "labelNum", Label("Num", w));
        Set(Set(buy, "labelPrice", Label("Price", w)), "buyInfo", Pass(Button("Buy", w, android, "BuyInGame")).AddComponent<BuyInfo>());
        Set(cw, "widgetBuy", buy);

        WidgetStore store = Window<WidgetStore>("Store", anchor);
        GameObject shop = Obj("Shop", store.gameObject), tabs = Obj("Tabs", store.gameObject);
        GameObject[] pages = { Obj("Items", shop), Obj("Diamonds", shop, false), Obj("Package", shop, false) };
        Set(store.widgetshop = shop.AddComponent<WidgetShop>(), "pages", pages);
        string[] tabNames = { "道具", "钻石", "礼包" };
        for (int i = 0; i < pages.Length; i++)
            Label("Label", Button(pages[i].name, tabs, store.widgetshop, "SetIndex" + i), tabNames[i]);
        // Items for diamonds (the props' first price steps), through the buy window.
        PropsName[] sold = { PropsName.daoju_yuer, PropsName.daoju_yugou, PropsName.daoju_shijian };
        int[] prices = { 10, 5, 10 };
        for (int i = 0; i < sold.Length; i++)
        {
            GameObject b = Button(sold[i].ToString(), pages[0], buy, "Show");
            BuyInfo info = b.AddComponent<BuyInfo>();
            info.mname = sold[i];
            info.num = 2;
            info.price = prices[i];
            Pass(b, info);
            Label("Label", b, "x2 " + prices[i] + "钻");
        }
        // Diamonds, and item packs, for money (BuyItems' prices).
        foreach (IAPProductEnum p in new[] { IAPProductEnum.Diamond10, IAPProductEnum.Diamond30, IAPProductEnum.Diamond65, IAPProductEnum.Diamond180,
            IAPProductEnum.Hook, IAPProductEnum.Bait, IAPProductEnum.Timer, IAPProductEnum.Magic })
        {
            GameObject b = Pass(Button(p.ToString(), pages[p >= IAPProductEnum.Diamond30 ? 1 : 2], android, "Buy"));
            Set(b.AddComponent<IAP_buttonInfo>(), "iapProduct", p);
            Label("Label", b, BuyItems.Price(p) + "元");
        }
        Set(cw, "widgetStore", store);

        WidgetPayWay payWay = Window<WidgetPayWay>("PayWay", anchor);
        payWay.transform.FindChild("Close").GetComponent<UIButton>().onClick[0].methodName = "OnCancel";
        foreach (PayWay way in new[] { PayWay.Alipay, PayWay.Telecom, PayWay.Unicom, PayWay.Mobile })
        {
            GameObject b = Pass(Button(way.ToString(), payWay.gameObject, payWay, "OnSelectPayWay", way == PayWay.Alipay));
            Set(b.AddComponent<PayWaySelectButton>(), "payway", way);
            if (way != PayWay.Alipay)
                Set(payWay, "button" + way, b);
        }
        Set(cw, "widgetPayway", payWay);
    }

    /// <summary>A button whose click hands arg (else the button itself) to its method.</summary>
    static GameObject Pass(GameObject button, Object arg = null)
    {
        button.GetComponent<UIButton>().onClick[0].parameters = new[] { new EventDelegate.Parameter(arg ?? button, null) };
        return button;
    }
}
