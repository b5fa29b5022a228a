using UnityEngine;

/// <summary>
/// TweenMask's fade: moves from hidden to shown (show) or back over duration seconds, then calls
/// onComplete once. A sprite mask fades its widget's alpha.
/// </summary>
public class TweenSprite : MonoBehaviour
{
    public float duration;

    public OnComplete onComplete;

    public bool show;

    /// <summary>
    /// 0 hidden .. 1 shown.
    /// </summary>
    protected float factor;

    void Update()
    {
        float target = show ? 1f : 0f;
        float step = duration > 0 ? RealTime.deltaTime / duration : 1f;
        factor = Mathf.Clamp(factor + (show ? step : -step), 0f, 1f);
        Apply(factor);
        if (factor == target && onComplete != null)
        {
            OnComplete complete = onComplete;
            onComplete = null;
            complete();
        }
    }

    protected virtual void Apply(float f)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget)
            widget.alpha = f;
    }
}
