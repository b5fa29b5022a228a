// Stands in for the NGUI library's tweens (UITweener, TweenPosition, TweenScale, TweenRotation, TweenColor,
// TweenAlpha, TweenHeight, TweenOrthoSize): each moves its value from `from` to `to` over `duration` seconds of game
// time, linearly (animationCurve is kept but not evaluated), while the component is enabled.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    // The tween whose onFinished runs.
    public static UITweener current;

    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve();
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor, dir = 1f, wait;
    bool started;

    public float tweenFactor { get { return factor; } set { factor = Mathf.Clamp(value, 0f, 1f); Sample(factor); } }

    protected abstract void Sample(float f);
    public abstract void SetStartToCurrentValue();

    void Update()
    {
        float dt = Time.deltaTime;
        if (!started) { started = true; wait = delay; }
        if (wait > 0f) { wait -= dt; return; }
        factor += (duration > 0f ? dt / duration : 1f) * dir;
        bool done = false;
        if (style == Style.Loop) factor -= (float)Math.Floor(factor);
        else if (style == Style.PingPong && (factor > 1f || factor < 0f)) { factor = factor > 1f ? 2f - factor : -factor; dir = -dir; }
        else if (style == Style.Once) done = dir > 0f ? factor >= 1f : factor <= 0f;
        factor = Mathf.Clamp(factor, 0f, 1f);
        Sample(factor);
        if (!done) return;
        // Disabled first, so that a finish handler may play the tween again.
        enabled = false;
        UITweener before = current;
        current = this;
        EventDelegate.Execute(onFinished);
        current = before;
    }

    public void Play(bool forward) { dir = forward ? 1f : -1f; enabled = true; }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    // From the start: forward; otherwise the direction turns round.
    public void Toggle() { Play(factor <= 0f || dir < 0f); }

    // Back to the start of the current direction (the delay counts again).
    public void ResetToBeginning()
    {
        started = false;
        factor = dir < 0f ? 1f : 0f;
        Sample(factor);
    }

    public void AddOnFinished(EventDelegate del)
    {
        foreach (EventDelegate d in onFinished) if (d != null && d.Same(del)) return;
        onFinished.Add(del);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }
    public override void SetStartToCurrentValue() { from = transform.localPosition; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = from + (to - from) * f; }
    public override void SetStartToCurrentValue() { from = transform.localScale; }
}

// Euler angles in degrees (`value`), set as the local rotation in Unity's order: z, then x, then y.
public class TweenRotation : UITweener
{
    public Vector3 from, to, value;
    protected override void Sample(float f)
    {
        value = from + (to - from) * f;
        transform.localRotation = Quaternion.AngleAxis(value.y, Vector3.up) * Quaternion.AngleAxis(value.x, Vector3.right) * Quaternion.AngleAxis(value.z, Vector3.forward);
    }
    public override void SetStartToCurrentValue() { from = value; }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void Sample(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w) w.color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f, from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
    }
    public override void SetStartToCurrentValue() { UIWidget w = GetComponent<UIWidget>(); if (w) from = w.color; }
}

// The alpha of the object's widget or panel.
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void Sample(float f) { UIRect r = GetComponent<UIRect>(); if (r) r.alpha = from + (to - from) * f; }
    public override void SetStartToCurrentValue() { UIRect r = GetComponent<UIRect>(); if (r) from = r.alpha; }
}

public class TweenHeight : UITweener
{
    public int from = 100, to = 100;
    protected override void Sample(float f) { UIWidget w = GetComponent<UIWidget>(); if (w) w.height = (int)Math.Round(from + (to - from) * f); }
    public override void SetStartToCurrentValue() { UIWidget w = GetComponent<UIWidget>(); if (w) from = w.height; }
}

public class TweenOrthoSize : UITweener
{
    public float from = 1f, to = 1f;
    protected override void Sample(float f) { Camera c = GetComponent<Camera>(); if (c) c.orthographicSize = from + (to - from) * f; }
    public override void SetStartToCurrentValue() { Camera c = GetComponent<Camera>(); if (c) from = c.orthographicSize; }
}
