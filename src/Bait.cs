/*
 * A consumable item that, when CanUse allows, spends one unit, refreshes its count label and
 * grants five extra moves through CheckWin.
 */
using UnityEngine;

/// <summary>
/// 鱼饵
/// </summary>
public class Bait : props
{
    void Start()
    {
        ladderPrice = new int[,]{{2,10},{5,20},{10,40}};
        instructions = "步数模式使用[55dd33]鱼饵[-]可以增加[dd5533]5步游戏步数[-]。";
    }
    public override bool usingGameProps()
    {
        if(CanUse())
        {
            num--;
            numText.text = num.ToString();
            NumChange();
            CheckWin.Instance.AfterBuyForMove(5);
            return true;
        }
        return false;
    }
}
