using UnityEngine;

/// <summary>
/// The score and its stars (0..3) against the level's star scores; one star meets the Score goal.
/// </summary>
public class Progress : MonoBehaviour
{
    public static Progress Instance;

    public int pointStar;

    [SerializeField]
    UILabel labelScore;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        GameManager gm = Auxfun.gm;
        if (!gm.gameStart)
            return;
        GameWinCondition stars = gm.levelData.WinCondition;
        pointStar = gm.score >= stars.ScoreThreeStar ? 3 : gm.score >= stars.ScoreTwoStar ? 2 : gm.score >= stars.ScoreOneStar ? 1 : 0;
        if (pointStar > 0)
            CheckWin.Instance.WinAchieve(WinRequirement.Score);
        if (labelScore)
            labelScore.text = gm.score.ToString();
    }
}
