/// <summary>
/// The board's effects, each with a prefab in EffectScript.
/// </summary>
public enum EffectType
{
    BigBomb, CHANGECOLOR, Conver2Special, DESTROY, ICEAROOW, Longjuanfeng, SlashDown
}
