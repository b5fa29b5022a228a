/*
 * A consumable item that, when CanUse allows, spends one unit, updates its count and adds fifteen
 * seconds of play time through CheckWin.
 */
using UnityEngine;

/// <summary>
/// 时钟
/// </summary>
public class Clock : props
{
    void Start()
    {
        ladderPrice = new int[,]{{2,10},{5,20},{10,40}};
        instructions = "时间模式使用[55dd33]加时器[-]可以增加[dd5533]15秒游戏时间[-]。";
    }
    public override bool usingGameProps()
    {
        if (CanUse())
        {
            num--;
            NumChange();
            CheckWin.Instance.AfterBuyForTime(15);
            return true;
        }
        return false;
    }
}
