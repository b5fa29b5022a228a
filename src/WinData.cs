using UnityEngine;

/// <summary>
/// The level's win settings: mode and limit, the requirements (bit flags) and the star scores. The
/// statics set how the win sequence spends what is left and the end messages (0: fail, 1..3: stars).
/// </summary>
public class WinData : MonoBehaviour
{
    public static WinData Instance;
    public static string[] GameOverMsg = { "闯关失败", "一星过关", "二星过关", "三星过关" };
    public static bool specialTheLeftovers = true;
    public static bool popSpecialsBeforeEnd = true;
    public static int movesPerSpecial = 1;
    public static float secondsPerSpecial = 5;

    public bool isMoveLimitGame;
    public bool isTimeLimitGame;
    public int movesLimit;
    public float timeLimit;
    public int winRequirement;
    public float oneStarScore;
    public int GameOverScoreLimit;

    void Awake()
    {
        Instance = this;
    }

    public void Init(LevelData level)
    {
        isMoveLimitGame = level.GameMode == GameMode.Moves;
        isTimeLimitGame = level.GameMode == GameMode.Time;
        movesLimit = level.MovesOrTimeLimit;
        timeLimit = level.MovesOrTimeLimit;
        winRequirement = 0;
        foreach (SimpleCondition c in level.WinCondition.Conditions)
            winRequirement |= (int)c.WinRequirement;
        oneStarScore = GameOverScoreLimit = level.WinCondition.ScoreOneStar;
    }
}
