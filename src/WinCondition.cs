/*
 * Holds one level's win settings as inspector-serialized fields and exposes each through a
 * read-only property. The settings cover game mode and limit, three star score thresholds, and
 * counts for locks, rocks, three treasure kinds, maximum treasure, a treasure percentage, and fish
 * of seven kinds. Awake registers the component as the static Instance, so other code can read the
 * settings without a reference.
 */
using UnityEngine;

public class WinCondition : MonoBehaviour
{
    /// <summary>
    /// Null until a WinCondition runs Awake, and replaced by each later one.
    /// </summary>
    private static WinCondition instance;
    public static WinCondition Instance
    {
        get { return instance; }
    }

    [SerializeField]
    GameMode gameMode;
    [SerializeField]
    int limit;
    /// <summary>
    /// requirement defaults to 1; every other field defaults to zero until set in the inspector.
    /// </summary>
    [SerializeField]
    int requirement = 1;

    [SerializeField]
    int scoreOneStar;
    [SerializeField]
    int scoreTwoStar;
    [SerializeField]
    int scoreThreeStar;

    [SerializeField]
    int countLock;
    [SerializeField]
    int countRock;
    [SerializeField]
    int countTreasure1;
    [SerializeField]
    int countTreasure2;
    [SerializeField]
    int countTreasure3;
    [SerializeField]
    int countMaxTreasure;
    /// <summary>
    /// The only float setting; the rest are ints.
    /// </summary>
    [SerializeField]
    float percentTreasure;
    [SerializeField]
    int countGreenFish;
    [SerializeField]
    int countPurpleFish;
    [SerializeField]
    int countRedFish;
    [SerializeField]
    int countWhiteFish;
    [SerializeField]
    int countYellowFish;
    [SerializeField]
    int countBlueFish;
    [SerializeField]
    int countCuttleFish;

    /// <summary>
    /// These getters have no setters, so values change only through serialized data.
    /// </summary>
    public GameMode GameMode
    {
        get { return gameMode; }
    }

    public int Limit
    {
        get { return limit; }
    }

    public int Requirement
    {
        get { return requirement; }
    }

    public int ScoreOneStar
    {
        get { return scoreOneStar; }
    }

    public int ScoreTwoStar
    {
        get { return scoreTwoStar; }
    }

    public int ScoreThreeStar
    {
        get { return scoreThreeStar; }
    }

    public int CountLock
    {
        get { return countLock; }
    }

    public int CountRock
    {
        get { return countRock; }
    }

    public int CountTreasure1
    {
        get { return countTreasure1; }
    }

    public int CountTreasure2
    {
        get { return countTreasure2; }
    }

    public int CountTreasure3
    {
        get { return countTreasure3; }
    }

    public int CountMaxTreasure
    {
        get { return countMaxTreasure; }
    }

    public float PercentTreasure
    {
        get { return percentTreasure; }
    }

    public int CountGreenFish
    {
        get { return countGreenFish; }
    }

    public int CountPurpleFish
    {
        get { return countPurpleFish; }
    }

    public int CountRedFish
    {
        get { return countRedFish; }
    }

    public int CountWhiteFish
    {
        get { return countWhiteFish; }
    }

    public int CountYellowFish
    {
        get { return countYellowFish; }
    }

    public int CountBlueFish
    {
        get { return countBlueFish; }
    }

    public int CountCuttleFish
    {
        get { return countCuttleFish; }
    }

    /// <summary>
    /// Assigned in Awake, so Instance is not set until this component has awakened.
    /// </summary>
    void Awake() { instance = this; }
}
