/// <summary>
/// Four payment ways; Alipay is explicitly 0, and the rest follow as 1 to 3.
/// </summary>
public enum PayWay
{
	Alipay = 0,
	Telecom,
	Unicom,
	Mobile
}
