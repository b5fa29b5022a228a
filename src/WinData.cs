using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WinData : MonoBehaviour
{
    public static string[] GameOverMsg;

    public int GameOverScoreLimit;

    public static WinData Instance;

    public bool isMoveLimitGame;

    public bool isTimeLimitGame;

    public int movesLimit;

    public static int movesPerSpecial;

    public float oneStarScore;

    public static bool popSpecialsBeforeEnd;

    public static float secondsPerSpecial;

    public static bool specialTheLeftovers;

    public float timeLimit;

    public int winRequirement;
}
