/*
 * Drives one level bubble on the map. It drifts randomly around its starting spot and shows either
 * a number or a lock depending on progress. When clicked, it opens the level-start widget. After a
 * skill is chosen, the skill is activated and the scene loads if a red heart is left. Otherwise
 * the player is offered a heart for 5 money, or the store when money is short. Whether a level is
 * locked comes from comparing Level with the count in UiMqnger.data.pointstars.
 */
using UnityEngine;

public class LevelBubble : MonoBehaviour
{
    /// <summary>
    /// 场景名
    /// </summary>
    public const string sceneName = "mianPiont";
    /// <summary>
    /// 关卡ID
    /// </summary>
    public int Level;
    /// <summary>
    /// 该关卡星星数量
    /// </summary>
    public int StarCount;
    public UISprite bubble;
    public GameObject[] stars;
    public GameObject locker;
    public UILabel label;
    public TweenPosition tp;
    /// <summary>
    /// 漂浮半径
    /// </summary>
    public float moveRadius;
    /// <summary>
    /// 最短
    /// </summary>
    public float minDur;
    /// <summary>
    /// 最长
    /// </summary>
    public float maxDur;
    /// <summary>
    /// Captured once in Start, so every drift target is measured from the original spot rather than
    /// from the last target.
    /// </summary>
    private Vector3 startPos;

    // Use this for initialization
    void Start()
    {
        startPos = transform.localPosition;
        BeginTween();
    }
    /// <summary>
    /// 刷新星星等
    /// </summary>
    public void ResetBubble()
    {

        // A level is open while Level is at most the pointstars count. For example, with 5
        // entries, Levels 0 to 5 show "1" to "6", and Level 6 hides the label and shows the
        // locker.
        label.text = Level > UiMqnger.data.pointstars.Count ? "?" : (Level + 1).ToString();
        label.gameObject.SetActive(Level > UiMqnger.data.pointstars.Count ? false : true);
        locker.SetActive(Level > UiMqnger.data.pointstars.Count ? true : false);

        //显示星星
        switch (StarCount)
        {
            // stars needs at least five entries: one star and three stars use slots 0 to 2, while
            // two stars uses slots 3 and 4.
            case 1:
                stars[0].SetActive(true);
                stars[1].SetActive(false);
                stars[2].SetActive(false);
                stars[3].SetActive(false);
                stars[4].SetActive(false);
                break;
            case 2:
                stars[0].SetActive(false);
                stars[1].SetActive(false);
                stars[2].SetActive(false);
                stars[3].SetActive(true);
                stars[4].SetActive(true);
                break;
            case 3:
                stars[0].SetActive(true);
                stars[1].SetActive(true);
                stars[2].SetActive(true);
                stars[3].SetActive(false);
                stars[4].SetActive(false);
                break;
            // Zero or any count above three hides every star.
            default:
                foreach (GameObject go in stars)
                {
                    go.SetActive(false);
                }
                break;
        }
    }
    /// <summary>
    /// 开始漂浮
    /// </summary>
    public void BeginTween()
    {
        // The tween starts from the current position, so a new drift continues from wherever the
        // bubble is.
        tp.SetStartToCurrentValue();
        // The target is a random offset of up to moveRadius on x and y, which keeps the drift
        // inside a square around startPos.
        tp.to = startPos + new Vector3(Random.Range(-moveRadius, moveRadius), Random.Range(-moveRadius, moveRadius), 0f);
        tp.duration = Random.Range(minDur, maxDur);
        // Rewinding before PlayForward makes the tween play again even if it has already finished.
        tp.ResetToBeginning();
        tp.PlayForward();
    }
    /// <summary>
    /// 点击
    /// </summary>
    public void OnClick()
    {
        // This is the same lock test ResetBubble uses, so locked bubbles ignore clicks.
        if (Level > UiMqnger.data.pointstars.Count)
        {
            //若是没解锁该关
            return;
        }
        ShowSkill();
    }

    public void LoadGame()
    {
        // Calls BuyOne first, then runs the same flow as OnClick but without the lock check.
        RedHeart.Instance.BuyOne();
        ShowSkill();
    }

    private void ShowSkill()
    {
        CheckpointManger.curryPoint = Level;
        // The widget shows Level + 1, which matches the label numbering, and the callback runs
        // with the chosen skill.
        ContainerWidgets.Instance.ShowWidgetLevelStart(Level + 1, skill =>
        {
            SkillSelect.ActivedSkillType(skill);
            if (RedHeart.Instance.Count > 0)
            {
                AsyncLoading.Instance.AsyncLoad(sceneName);
            }
            else if (UiMqnger.data.money >= 5)
            {
                // With at least 5 money, the dialog offers BuyProps.
                ContainerWidgets.Instance.CenterMessageWithMask(TitleItem.RedHeart, "没有红心了，5个钻石买颗[dd5533]红心[-]继续吧？", "好   的", "不   了", BuyProps, null);
            }
            else
            {
                // With less than 5 money, the dialog offers the store instead.
                ContainerWidgets.Instance.CenterMessageWithMask(TitleItem.RedHeart, "没有红心了，您的钻石不够购买红心，要进入商城吗？", "好   的", "不   了", EnterStore, null);
            }
        });
    }

    private void EnterStore()
    {
        // When the store closes, ShowSkill runs again, so the heart and money checks repeat with
        // the current values.
        ContainerWidgets.Instance.ShowDemondStore(new OnWidgetClose(ShowSkill));
    }

    public void BuyProps()
    {
        // Money is checked again at purchase time; with less than 5, the code opens the store,
        // which reruns ShowSkill when it closes.
        if (UiMqnger.data.money >= 5)
        {
            // The chained assignment takes 5 from the stored money and shows the new total in
            // Auxfun.uim.MeonyNum before the heart is bought and the scene loads.
            Auxfun.uim.MeonyNum = UiMqnger.data.money -= 5;
            RedHeart.Instance.BuyOne();
            AsyncLoading.Instance.AsyncLoad(sceneName);
        }
        else
        {
            ContainerWidgets.Instance.ShowDemondStore(new OnWidgetClose(ShowSkill));
        }
    }
}
