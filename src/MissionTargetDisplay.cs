using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionTargetDisplay : MonoBehaviour
{
    public static MissionTargetDisplay Instance;

    public UILabel lblBomb;

    public UILabel lblBrother;

    public UILabel lblBubble;

    public UILabel lblClean;

    public UILabel lblCuttleFish;

    public UILabel[] lblFishes;

    public UILabel lblIce;

    public UILabel lblInsect;

    public UILabel lblInvisible;

    public UILabel lblPandora;

    public UILabel lblRock;

    public UILabel lblVirus;

    public void RenewDisplay(int winRequirement, int winAchieve)
    {
        throw new System.NotImplementedException();
    }

    public IEnumerator RenewDisplay_delay(int winRequirement, int winAchieve, float delay)
    {
        throw new System.NotImplementedException();
    }

    public IEnumerator TreasureCollectingAnimation(WinRequirement req, Vector3 boardPos)
    {
        throw new System.NotImplementedException();
    }
}
