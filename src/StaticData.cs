/// <summary>
/// What the device says about itself: the pay way of its SIM's carrier (Alipay when none bills).
/// </summary>
public static class StaticData
{
    public static PayWay PayWay;
}
