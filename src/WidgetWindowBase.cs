using UnityEngine;

/// <summary>
/// A window shown and hidden with its TweenScale; the tween's object is active while shown.
/// </summary>
public class WidgetWindowBase : MonoBehaviour
{
    public TweenScale tweenscale;
    /// <summary>
    /// True while shown.
    /// </summary>
    public bool isSure;

    protected virtual void Awake()
    {
        if (!tweenscale)
            tweenscale = GetComponent<TweenScale>();
    }

    protected virtual void Start()
    {
    }

    public virtual void Show()
    {
        tweenscale.gameObject.SetActive(true);
        tweenscale.onFinished.Clear();
        tweenscale.PlayForward();
        isSure = true;
    }

    public virtual void Hide()
    {
        isSure = false;
        tweenscale.AddOnFinished(new EventDelegate(this, "OnHidden"));
        tweenscale.PlayReverse();
    }

    void OnHidden()
    {
        if (!isSure)
            tweenscale.gameObject.SetActive(false);
    }
}
