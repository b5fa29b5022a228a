/// <summary>
/// TweenMask's ice: its refraction power and its alpha rise to maxpower and maxalpha when shown.
/// </summary>
public class TweenIce : TweenSprite
{
    public float maxpower;

    public float maxalpha;

    public float power;

    protected override void Apply(float f)
    {
        power = maxpower * f;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget)
            widget.alpha = maxalpha * f;
    }
}
