using UnityEngine;

/// <summary>
/// An item sold for diamonds (a shop button's, or WidgetBuy's buy button's): num of mname for price.
/// </summary>
public class BuyInfo : MonoBehaviour
{
    public PropsName mname;

    public int num;

    public int price;
}
