/// <summary>
/// TweenMask's flowing water: its refraction power rises to maxpower when shown and falls to 0.
/// </summary>
public class TweenFlowWater : TweenSprite
{
    public float maxpower;

    public float power;

    protected override void Apply(float f)
    {
        power = maxpower * f;
    }
}
