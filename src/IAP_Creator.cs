/// <summary>
/// Gives the payment channels: Alipay, and China Mobile's carrier billing.
/// </summary>
public class IAP_Creator
{
    readonly IIAPPlatform alipay = new Channel("Alipay"), chinaMobile = new Channel("ChinaMobile");

    public IIAPPlatform GetAlipayIAP()
    {
        return alipay;
    }

    public IIAPPlatform GetChinaMobileIAP()
    {
        return chinaMobile;
    }

    /// <summary>
    /// A channel's SDK takes the product's price; BuyItems grants the product when it answers paid.
    /// </summary>
    class Channel : IIAPPlatform
    {
        readonly string name;

        public Channel(string name)
        {
            this.name = name;
        }

        public void Init()
        {
            Billing.Init(name);
            MyDebug.Log(name + " init");
        }

        public void PayForProduct(IAPProductEnum product)
        {
            Billing.Pay(name, product.ToString(), BuyItems.Price(product), paid => BuyItems.OnPaid(product, paid));
        }
    }
}
