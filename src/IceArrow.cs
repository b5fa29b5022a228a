/*
 * A skill that clears the whole row and column through a chosen cell. The parameterless call arms
 * targeting; the cell overload checks the tap, spends one magical charge and one unit, closes the
 * helper, then schedules the cross-shaped removal.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 冰冻之箭 纵横箭头
/// </summary>
public class IceArrow : props
{
    void Start()
    {
        ladderPrice = new int[,]{{2,20},{5,40},{10,80}};
        instructions = "每次使用技能会消耗一个[55dd33]魔剂[-]。";
    }
    public override bool usingGameProps()
    {
        if(CanUse())
        {
            pm.startUseProp = true;
            return true;
        }
        return false;
    }
    public override void Tips()
    {
        pm.tips = true;
        ContainerWidgets.Instance.ShowHelper(SkillType.SlashDown);
    }
    public override bool usingGameProps(int[] arrayRef)
    {
        if (arrayRef[0] >= 0 && arrayRef[0] < gm.boardWidth &&
            arrayRef[1] >= 0 && arrayRef[1] < gm.boardHeight &&
            gm.board[arrayRef[0], arrayRef[1]].isFilled && !gm.board[arrayRef[0], arrayRef[1]].isFalling &&
            !(gm.board[arrayRef[0], arrayRef[1]].piece.pd is TreasurePiece) &&
            gm.board[arrayRef[0], arrayRef[1]].panel.pnd.isSwitchable(gm.board[arrayRef[0], arrayRef[1]].panel))
        {
            pm.magical--;
            ContainerWidgets.Instance.HideHelper();
            num--;
            pm.startUseProp = immediately = false;
            NumChange();
            // Counters are spent before the removal is scheduled, so they drop even though the
            // pieces go later.
            doPowerSigntoVH(arrayRef);
            return true;
        }
        return true;
    }
    public void doPowerSigntoVH(int[] pos)
    {
        float delay = 0.5f;
        int value = 100;
        for (int i = 0; i < 2; i++)
        {
            gm.board[pos[0], pos[1]].destroyMarked();
        }
        ContainerWidgets.Instance.PlaySlashDownEffect(gm.UIROOT.transform.InverseTransformPoint(gm.board[pos[0], pos[1]].position));
        // Row cells go at 0.5 seconds and column cells at 0.75, so the cross clears in two waves;
        // the tapped cell lies in both and is scheduled twice.
        for (int i = 0; i < gm.boardWidth; i++)
        {
            StartCoroutine(gm.destroyInTime(i, pos[1], delay, value));
            // The combo sound coroutine starts once per cell, so an 8-wide row plays it eight
            // times at 0.5 seconds.
            StartCoroutine(DelayPlayCombo1(delay));
        }
        for (int i = 0; i < gm.boardHeight; i++)
        {
            StartCoroutine(gm.destroyInTime(pos[0], i, delay+0.25f, value));
            StartCoroutine(DelayPlayCombo1(delay + 0.25f));
        }
    }
    IEnumerator DoAnim(Vector3 pos,float delay)
    {
        yield return new WaitForSeconds(delay);
        gm.EffectScript.doAnim(EffectType.SlashDown, pos);
    }
    IEnumerator DelayPlayCombo1(float delay)
    {
        yield return new WaitForSeconds(delay);
        AudioManager.Instance.Play(GameClip.Combo1);
    }
}
