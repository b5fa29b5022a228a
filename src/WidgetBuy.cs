using UnityEngine;

/// <summary>
/// The window that sells one item for diamonds: its buy button (with the BuyInfo shown) calls AndroidUnity.BuyInGame.
/// </summary>
public class WidgetBuy : WidgetWindowBase
{
    public static WidgetBuy Instance;

    [SerializeField]
    BuyInfo buyInfo;
    [SerializeField]
    UISprite icon;
    [SerializeField]
    UILabel labelNum;
    [SerializeField]
    UILabel labelPrice;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    /// <summary>
    /// Offers the item of a shop button.
    /// </summary>
    public void Show(BuyInfo item)
    {
        buyInfo.mname = item.mname;
        buyInfo.num = item.num;
        buyInfo.price = item.price;
        icon.spriteName = item.mname.ToString();
        labelNum.text = "x" + item.num;
        labelPrice.text = item.price + "钻";
        Show();
    }
}
