/*
 * Shows a hint panel for a chosen item or skill, growing it in with a scale tween. If a panel is
 * already up (isSure), its reverse tween plays first and the coroutine waits for that tween's
 * duration plus 0.1 s before switching. The ShowI coroutines set helper and tweenscale, which Show
 * and Hide then act on. Hide queues callbacks that deactivate the panel and clear isSure once the
 * reverse tween ends.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class WidgetItemSkillHelper : WidgetWindowBase
{
    [SerializeField]
    GameObject itemHelper;
    [SerializeField]
    GameObject skillHelper;
    [SerializeField]
    UILabel itemLabel;
    [SerializeField]
    UILabel skillLabel;

    /// <summary>
    /// The panel in use, kept in step with tweenscale so Show and Hide act on the same object.
    /// </summary>
    GameObject helper;

    public void Show(ItemType item)
    {
        StartCoroutine(ShowI(item));
    }

    IEnumerator ShowI(ItemType item)
    {
        if (isSure)
        {
            Hide();
            // tweenscale still refers to the panel being hidden here, so the wait matches its
            // tween.
            yield return new WaitForSeconds(tweenscale.duration + 0.1f);
        }
        itemLabel.text = "点击任意一条鱼将其消除！";
        tweenscale = itemHelper.GetComponent<TweenScale>();
        helper = itemHelper;
        Show();
    }

    public void Show(SkillType skill)
    {
        StartCoroutine(ShowI(skill));
    }

    IEnumerator ShowI(SkillType skill)
    {
        if (isSure)
        {
            Hide();
            yield return new WaitForSeconds(tweenscale.duration + 0.1f);
        }
        // Skill types other than these three leave the previous skillLabel text in place.
        switch (skill)
        {
            case SkillType.FrostArrow:
                skillLabel.text = "点击8条相邻的鱼来将它们全部消除！";
                break;
            case SkillType.FireArrow:
                skillLabel.text = "点击任意一条鱼来消除所有和它颜色相同的鱼！";
                break;
            case SkillType.SlashDown:
                skillLabel.text = "点击任意一条鱼来消除它所在的行和列上的所有鱼！";
                break;
        }
        tweenscale = skillHelper.GetComponent<TweenScale>();
        helper = skillHelper;
        Show();
    }

    public override void Show()
    {
        helper.SetActive(true);
        // Drops callbacks queued by an earlier Hide; without this the forward play's finish would
        // deactivate the panel and clear isSure.
        tweenscale.onFinished.Clear();
        tweenscale.PlayForward();
        isSure = true;
    }

    public override void Hide()
    {
        tweenscale.PlayReverse();
        // The callbacks are bound by method name, so renaming SetActiveFalse or NotShowing breaks
        // them.
        tweenscale.AddOnFinished(new EventDelegate(this, "SetActiveFalse"));
        tweenscale.AddOnFinished(new EventDelegate(this, "NotShowing"));
    }

    void NotShowing()
    {
        isSure = false;
    }

    void SetActiveFalse()
    {
        helper.SetActive(false);
    }
}
