/// <summary>
/// A payment channel (an SDK that takes money for a product); IAP_Creator gives them.
/// </summary>
public interface IIAPPlatform
{
    void Init();
    void PayForProduct(IAPProductEnum product);
}
