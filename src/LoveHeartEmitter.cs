/*
 * Repeatedly spawns a heart prefab that flies from this object toward a target while scaling,
 * fading and swinging. Update runs a small state machine: the initial delay counts down first,
 * then the per-cycle timer, and when both are spent the previous heart is destroyed and a fresh
 * one is configured. As a result, at most one heart spawned by this emitter exists at a time.
 */
using UnityEngine;

public class LoveHeartEmitter : MonoBehaviour
{
    [SerializeField]
    Transform targetPostion;
    [SerializeField]
    AnimationCurve positionCurve = new AnimationCurve();
    [SerializeField]
    AnimationCurve scaleCurve = new AnimationCurve();
    [SerializeField]
    AnimationCurve alphaCurve = new AnimationCurve();
    [SerializeField]
    GameObject loveHeart;
    [SerializeField]
    float duration;
    [SerializeField]
    float delay;
    [SerializeField]
    bool isLeft;
    float _duration;

    GameObject _loveHeart;//生成出来的心。
    // Update is called once per frame
    void Update()
    {
        if (delay > 0)
        {
            delay -= Time.deltaTime;
        }
        else if (_duration > 0)
        {
            _duration -= Time.deltaTime;
        }
        else
        {
            if (_loveHeart)
                Destroy(_loveHeart);
            GameObject go = Instantiate(loveHeart) as GameObject;//生成心。
            // Parenting the heart to the emitter's parent puts it in the emitter's local space, so
            // the emitter's localPosition works as its start point.
            go.transform.parent = transform.parent;
            _loveHeart = go;
            //赋初值

            TweenPosition tp = go.GetComponent<TweenPosition>();
            TweenScale ts = go.GetComponent<TweenScale>();
            TweenAlpha ta = go.GetComponent<TweenAlpha>();
            TweenRotation tr = go.GetComponent<TweenRotation>();
            tp.from = transform.localPosition;
            // The swing mirrors by side: with isLeft the rotation goes from 20 to -20 degrees
            // about z, otherwise from -20 to 20; no curve is set for it.
            tr.from = new Vector3(0, 0, isLeft ? 20 : -20);
            tp.to = targetPostion.localPosition;
            tr.to = new Vector3(0, 0, isLeft ? -20 : 20);
            // Each tween takes half of the cycle. With duration 4, the heart animates for 2
            // seconds, and the next heart replaces it once _duration has counted down from 4.
            tp.duration = duration / 2;
            tp.animationCurve = positionCurve;
            ts.duration = duration / 2;
            ts.animationCurve = scaleCurve;
            ta.duration = duration / 2;
            ta.animationCurve = alphaCurve;
            tr.duration = duration / 2;
            go.SetActive(true);
            _duration = duration;
        }
    }
}
