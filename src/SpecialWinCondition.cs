/*
 * Tracks level goals other than score: counted requirements kept per flag in a dictionary, and up
 * to three treasure kinds that are collected when they reach the last column. InitCondition must
 * run once before ClearOrCollect or treasure collection, since it fills the goal cells, the
 * treasure lists and the requirement counts. Each clear or collection updates the counts, asks
 * CheckWin to mark a goal met once its count runs out, and reports the remaining number through
 * OnCollect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpecialWinCondition : MonoBehaviour
{
    public OnCollect_delegate OnCollect;

    private List<Vector2> treasureGoal = new List<Vector2>();

    /// <summary>
    /// Treasure pieces now on the board, one list per kind; treasures counts those already
    /// collected and numOfTreasures holds the targets.
    /// </summary>
    public List<GamePiece>[] treasureList = new List<GamePiece>[3];

    public int[] treasures = new int[3];
    public int[] numOfTreasures = new int[3];

    public int Treasure1TargetRemain
    {
        get
        {
            return numOfTreasures[0] - treasures[0];
        }
    }
    public int Treasure2TargetRemain
    {
        get
        {
            return numOfTreasures[1] - treasures[1];
        }
    }
    public int Treasure3TargetRemain
    {
        get
        {
            return numOfTreasures[2] - treasures[2];
        }
    }

    private Dictionary<WinRequirement, int> dicWinRequireNum = new Dictionary<WinRequirement, int>();

    GameManager gm
    {
        get
        {
            return Auxfun.gm;
        }
    }

    void Awake()
    {
        Auxfun.wc = this;
    }

    public void InitCondition()
    {
        for (int y = 0; y < Auxfun.gm.boardHeight; y++)
        {
            treasureGoal.Add(new Vector2(Auxfun.gm.boardWidth - 1, y));
        }
        for (int i = 0; i < treasureList.Length; i++)
        {
            treasureList[i] = new List<GamePiece>();
        }
        numOfTreasures[0] = gm.levelData[WinRequirement.Treasure1];
        numOfTreasures[1] = gm.levelData[WinRequirement.Treasure2];
        numOfTreasures[2] = gm.levelData[WinRequirement.Treasure3];

        // Keys are the flags 2, 4, 8 and so on below WinRequirement.Last, so bit value 1 gets no
        // entry; a second InitCondition call would make Dictionary.Add throw on a repeated key.
        for (int i = 0; ; i++)
        {
            int flag = 2 << i;
            if (flag >= (int)WinRequirement.Last) { break; }
            WinRequirement req = (WinRequirement)flag;
            dicWinRequireNum.Add(req, gm.levelData[req]);
        }
    }

    public void ClearOrCollect(WinRequirement req)
    {
        if (!gm.stopFall)
        {
            // The count is clamped at zero, so every later clear of a met goal reports zero and
            // calls WinAchieve again.
            if ((--dicWinRequireNum[req]) < 0)
            {
                dicWinRequireNum[req] = 0;
            }
            if (dicWinRequireNum[req] == 0)
            {
                CheckWin.Instance.WinAchieve(req);
            }
            if (OnCollect != null)
                OnCollect(req, dicWinRequireNum[req], Vector3.zero);
        }
    }

    /// <summary>
    /// check if treasures needed are more than just removed
    /// </summary>
    /// <returns></returns>
    public bool canSpawnTreasure()
    {
        bool canSpawn = false;
        for (int i = 0; i < numOfTreasures.Length; i++)
        {
            // True if any kind still needs more; for example, a target of 3 with 1 collected and 1
            // on the board leaves room for one more.
            if (treasures[i] + treasureList[i].Count < numOfTreasures[i])
            {
                canSpawn = true;
            }
        }
        return canSpawn;
    }

    #region COLLECT COLLECTABLE

    public void collectTreasuredealy(float delay=0)
    {
        StartCoroutine(collectTreasure(delay));
    }


    IEnumerator collectTreasure(float delay)
    {
        yield return new WaitForSeconds(delay);
        foreach (Vector2 pos in treasureGoal)
        {
            for (int i = 0; i < treasureList.Length; i++)
            {
                foreach (GamePiece gp in treasureList[i])
                {
                    Vector2 cell = new Vector2(gp.master.arrayRef[0], gp.master.arrayRef[1]);
                    if (cell == pos && !gp.master.isFalling)
                    {
                        // The piece is counted under its own slotNum, and its reported flag is
                        // Treasure1 shifted left by that slot.
                        treasures[gp.slotNum]++;
                        gp.pd.onPieceDestroyed(gp);
                        gp.removePiece();
                        treasureList[i].Remove(gp);
                        checkTreasures();
                        if (OnCollect != null)
                            OnCollect((WinRequirement)((int)WinRequirement.Treasure1 << gp.slotNum), numOfTreasures[gp.slotNum] - treasures[gp.slotNum], gp.position);
                        // Leaving the loop right after Remove avoids going on with a foreach over
                        // a list that has just changed, so at most one piece per list is collected
                        // for each goal cell.
                        break;
                    }
                }
            }
        }
    }

    private void checkTreasures()
    {
        if (numOfTreasures[0] - treasures[0] <= 0) { CheckWin.Instance.WinAchieve(WinRequirement.Treasure1); }
        if (numOfTreasures[1] - treasures[1] <= 0) { CheckWin.Instance.WinAchieve(WinRequirement.Treasure2); }
        if (numOfTreasures[2] - treasures[2] <= 0) { CheckWin.Instance.WinAchieve(WinRequirement.Treasure3); }
    }
    #endregion
}
