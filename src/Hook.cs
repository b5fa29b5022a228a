/*
 * A single-target removal item used in two calls: the parameterless usingGameProps only arms
 * targeting by setting pm.startUseProp, and the overload taking a board cell then removes that
 * piece. The unit is spent only at the second step, once a valid cell is chosen.
 */
using UnityEngine;

/// <summary>
/// 鱼钩
/// </summary>
public class Hook : props
{
    void Start()
    {
        ladderPrice = new int[,]{{2,5},{5,10},{10,20}};
        instructions = "使用[55dd33]鱼钩[-]可以任意消灭一条鱼。";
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
        ContainerWidgets.Instance.ShowHelper(ItemType.Hook);
    }
    public override bool usingGameProps(int[] arrayRef)
    {
        float delay = 0.1f;
        int value = 50;
        if (arrayRef[0] >= 0 && arrayRef[0] < gm.boardWidth && 
            arrayRef[1] >= 0 && arrayRef[1] < gm.boardHeight &&
            gm.board[arrayRef[0], arrayRef[1]].isFilled && !gm.board[arrayRef[0], arrayRef[1]].isFalling &&
            !(gm.board[arrayRef[0], arrayRef[1]].piece.pd is TreasurePiece) &&
            gm.board[arrayRef[0], arrayRef[1]].panel.pnd.isSwitchable(gm.board[arrayRef[0], arrayRef[1]].panel))
        {
            // Removal runs as a coroutine 0.1 seconds later with value 50, while the targeting
            // flag is cleared and one unit is spent right away.
            StartCoroutine(gm.destroyInTime(arrayRef[0], arrayRef[1], delay, value));
            pm.startUseProp = false;
            Auxfun.gm.notifyBoardHasChanged();
            num--;
            ContainerWidgets.Instance.HideHelper();
            NumChange();
            return true;
        }
        // An invalid cell still returns true and leaves pm.startUseProp set, so targeting stays
        // armed for another tap.
        return true;
    }
    public void doPowerSignto(int[] pos)
    {
        float delay = 0.1f;
        int value = 50;
        StartCoroutine(gm.destroyInTime(pos[0], pos[1], delay, value));
    }
}
