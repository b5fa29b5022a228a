/*
 * Drifting light sprite. Start gives it a random color and size, making smaller sizes more opaque,
 * then chains position tweens so that each finished move starts another one toward a random point
 * near its starting position.
 */
using UnityEngine;

public class PointLight : MonoBehaviour {
    [SerializeField]
    private Color[] colors;
    [SerializeField]
    private float maxAlpha = 1;
    [SerializeField]
    private float minAlpha;
    [SerializeField]
    private float maxSize = 1;
    [SerializeField]
    private float minSize;
    [SerializeField]
    private float moveRadius;
    [SerializeField]
    private float moveSpeed;


    Vector3 startPosition;
    TweenPosition tweenPosition;
    void Start()
    {
        startPosition = transform.localPosition;
        UISprite sprite = GetComponent<UISprite>();
        tweenPosition = GetComponent<TweenPosition>();

        sprite.color = colors[Random.Range(0, colors.Length)];

        float size = Random.Range(minSize, maxSize);
        transform.localScale = Vector3.one * size;
        // Alpha falls linearly as size rises: with sizes 0.5 to 1.5 and alpha 0.2 to 1, a size of
        // 1 gives 0.2 + 0.8 * 0.5 = 0.6.
        sprite.alpha = minAlpha + (maxAlpha - minAlpha) * (1 - (size - minSize) / (maxSize - minSize));

        tweenPosition.AddOnFinished(new EventDelegate(this, "TweenNext"));
        TweenNext();
    }

    void TweenNext()
    {
        tweenPosition.SetStartToCurrentValue();
        // The target lies in a square of half-width moveRadius around the start point in x and y,
        // with z kept at the start's z. Because duration is distance over moveSpeed, the speed
        // stays constant.
        tweenPosition.to = startPosition + new Vector3(Random.Range(-moveRadius, moveRadius), Random.Range(-moveRadius, moveRadius));
        float distance = Vector3.Distance(tweenPosition.from, tweenPosition.to);
        tweenPosition.duration = distance / moveSpeed;
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
    }
}
