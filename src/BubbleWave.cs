/*
 * Alternates two ripple sprites, each driven by a scale tween and a color tween restarted
 * together. Start plays the first; then each time the timer passes interval, the other sprite's
 * pair restarts, so the two sprites take turns. Tweens not assigned in the inspector are fetched
 * from the two named children.
 */
using UnityEngine;

public class BubbleWave : MonoBehaviour
{
    [SerializeField]
    private TweenScale ts1;
    [SerializeField]
    private TweenScale ts2;
    [SerializeField]
    private TweenColor tc1;
    [SerializeField]
    private TweenColor tc2;
    [SerializeField]
    private float interval;
    private float _interval;
    private bool isPlay1;

    void Start()
    {
        if (!ts1)
        {
            ts1 = transform.FindChild("152-Sprite1").GetComponent<TweenScale>();
        }
        if (!ts2)
        {
            ts2 = transform.FindChild("152-Sprite2").GetComponent<TweenScale>();
        }
        if (!tc1)
        {
            tc1 = transform.FindChild("152-Sprite1").GetComponent<TweenColor>();
        }
        if (!tc2)
        {
            tc2 = transform.FindChild("152-Sprite2").GetComponent<TweenColor>();
        }

        ts1.ResetToBeginning();
        ts1.PlayForward();
        tc1.ResetToBeginning();
        tc1.PlayForward();
    }

    void Update()
    {
        
        if (_interval < interval)
            _interval += Time.deltaTime;
        else
        {
            _interval = 0;
            // 每间隔一段时间开始一次新的波纹
            if (!isPlay1)
            {
                ts2.ResetToBeginning();
                ts2.PlayForward();
                tc2.ResetToBeginning();
                tc2.PlayForward();
            }
            else
            {
                ts1.ResetToBeginning();
                ts1.PlayForward();
                tc1.ResetToBeginning();
                tc1.PlayForward();
            }
            // isPlay1 starts false, so the first timed restart goes to the second sprite while the
            // first was already started by Start.
            isPlay1 = !isPlay1;
        }
    }

}
