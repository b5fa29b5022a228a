/*
 * Keeps one label per win requirement in step with the level's goals. RenewDisplay walks the bit
 * flags from Locked up to Last and maps each to its label through Label. It shows only the labels
 * whose flag is in winRequirement, fills in the starting counts from the level data on the first
 * call only, and puts a tick on each goal that is met. RenewDisplay_delay does the same after a
 * wait, and TreasureCollectingAnimation rewrites one treasure's remaining count after half a
 * second.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The level's goals: a label for each requirement of the level with the count still needed; a goal
/// met shows a tick.
/// </summary>
public class MissionTargetDisplay : MonoBehaviour
{
    public static MissionTargetDisplay Instance;

    public UILabel lblIce;
    public UILabel lblRock;
    public UILabel[] lblFishes;
    public UILabel lblCuttleFish;
    public UILabel lblBomb;
    public UILabel lblBubble;
    public UILabel lblClean;
    public UILabel lblInsect;
    public UILabel lblVirus;
    public UILabel lblBrother;
    public UILabel lblInvisible;
    public UILabel lblPandora;
    [SerializeField]
    UILabel[] lblTreasures;

    bool shown;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Fish goals are not in the switch because each one is FishBlue shifted left by a colour
    /// index, so the loop tests the flag against FishBlue &lt;&lt; i for each fish label; a flag
    /// with no label gives null.
    /// </summary>
    UILabel Label(WinRequirement req)
    {
        switch (req)
        {
            case WinRequirement.Locked: return lblIce;
            case WinRequirement.Rock: return lblRock;
            case WinRequirement.Treasure1: return lblTreasures[0];
            case WinRequirement.Treasure2: return lblTreasures[1];
            case WinRequirement.Treasure3: return lblTreasures[2];
            case WinRequirement.CuttleFish: return lblCuttleFish;
            case WinRequirement.Bomb: return lblBomb;
            case WinRequirement.Bubble: return lblBubble;
            case WinRequirement.Clean: return lblClean;
            case WinRequirement.Insect: return lblInsect;
            case WinRequirement.Virus: return lblVirus;
            case WinRequirement.Brother: return lblBrother;
            case WinRequirement.Invisible: return lblInvisible;
            case WinRequirement.Pandora: return lblPandora;
        }
        for (int i = 0; i < lblFishes.Length; i++)
        {
            if ((int)req == (int)WinRequirement.FishBlue << i)
                return lblFishes[i];
        }
        return null;
    }

    public void RenewDisplay(int winRequirement, int winAchieve)
    {
        // The flag doubles on each turn, so only single-bit flags are visited, and a flag that has
        // no label is skipped.
        for (int flag = (int)WinRequirement.Locked; flag < (int)WinRequirement.Last; flag <<= 1)
        {
            UILabel label = Label((WinRequirement)flag);
            if (label == null)
                continue;
            label.gameObject.SetActive((winRequirement & flag) != 0);
            // After the first call the counts are left alone, so later calls only show, hide or
            // tick the labels.
            if (!shown)
                label.text = Auxfun.gm.levelData[(WinRequirement)flag].ToString();
            if ((winAchieve & flag) != 0)
                label.text = "√";
        }
        shown = true;
    }

    public IEnumerator RenewDisplay_delay(int winRequirement, int winAchieve, float delay)
    {
        yield return new WaitForSeconds(delay);
        RenewDisplay(winRequirement, winAchieve);
    }

    /// <summary>
    /// The treasure reaches the goals panel, then its count goes down.
    /// </summary>
    public IEnumerator TreasureCollectingAnimation(WinRequirement req, Vector3 boardPos)
    {
        int i = req == WinRequirement.Treasure1 ? 0 : req == WinRequirement.Treasure2 ? 1 : 2;
        yield return new WaitForSeconds(0.5f);
        int remain = Auxfun.wc.numOfTreasures[i] - Auxfun.wc.treasures[i];
        lblTreasures[i].text = (remain > 0 ? remain : 0).ToString();
    }
}
