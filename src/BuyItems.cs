using UnityEngine;

/// <summary>
/// Purchases with money: a button's product (IAP_buttonInfo) is paid in the pay way window through a
/// channel of IAP_Creator; a paid product grants its items, heart or diamonds.
/// </summary>
public class BuyItems
{
    public static BuyItems Instance;

    // Per product in IAPProductEnum order: its price in yuan, and how many it grants.
    static readonly float[] prices = { 2, 2, 2, 2, 1, 3, 6, 15, 1, 0.01f };
    static readonly int[] amounts = { 5, 5, 5, 5, 1, 30, 65, 180, 10, 1 };
    static readonly PropsName[] items = { PropsName.daoju_yugou, PropsName.daoju_yuer, PropsName.daoju_shijian, PropsName.moping };

    IAPProductEnum product;
    WidgetStore store;

    public static void InitIAP()
    {
        Instance = new BuyItems();
        IAP_Creator creator = IAP_Creator_Mono.Instance.IapCreator;
        creator.GetAlipayIAP().Init();
        creator.GetChinaMobileIAP().Init();
    }

    public static float Price(IAPProductEnum product)
    {
        return prices[(int)product];
    }

    public void Buy(GameObject button)
    {
        product = button.GetComponent<IAP_buttonInfo>().IapProduct;
        // The pay way window hides the store; the store comes back when the payment ends, and only
        // the player closes it (with its on-close call).
        store = WidgetStore.Instance != null && WidgetStore.Instance.isSure ? WidgetStore.Instance : null;
        if (store)
            store.covered = true;
        ContainerWidgets.Instance.ShowWidgetPayWay(StaticData.PayWay, Price(product), new Items((int)product, 1), OnPayWaySelected, Back);
    }

    void OnPayWaySelected(PayWay payway, float cost, Items item)
    {
        IAP_Creator creator = IAP_Creator_Mono.Instance.IapCreator;
        if (payway == PayWay.Alipay)
            creator.GetAlipayIAP().PayForProduct(product);
        else if (payway == PayWay.Mobile)
            creator.GetChinaMobileIAP().PayForProduct(product);
        else
            ContainerWidgets.Instance.CenterMessage("暂不支持该支付方式，请用支付宝支付", 1);
        Back();
    }

    void Back()
    {
        if (store)
        {
            store.covered = false;
            store.Show();
        }
        store = null;
    }

    /// <summary>
    /// A channel's answer. The first paid purchase also ends the first recharge offer.
    /// </summary>
    public static void OnPaid(IAPProductEnum product, bool paid)
    {
        if (!paid)
        {
            ContainerWidgets.Instance.CenterMessage("支付未成功，没有扣费，也没有获得商品", 1);
            return;
        }
        int i = (int)product, n = amounts[i];
        if (i < items.Length)
            Auxfun.pm.Raffle(items[i].ToString(), n);
        else if (product == IAPProductEnum.Heart1)
            RedHeart.Instance.BuyOne();
        else
        {
            Auxfun.uim.MeonyNum += n;
            UiMqnger.data.Save();
        }
        PlayerPrefs.SetInt(WidgetFirstRecharge.FirstRechargeKey, 1);
        ContainerWidgets.Instance.CenterMessage("购买成功！", 1);
    }
}
