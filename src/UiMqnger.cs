using UnityEngine;

/// <summary>
/// Holds the player's data (loaded from PlayerPrefs on first use) and shows the diamonds.
/// </summary>
public class UiMqnger : MonoBehaviour
{
    static GameData gameData;

    [SerializeField]
    UILabel labelMoney;

    public static GameData data
    {
        get { return gameData ?? (gameData = new GameData()); }
    }

    void Awake()
    {
        Auxfun.uim = this;
        MeonyNum = data.money;
    }

    public int MeonyNum
    {
        get { return data.money; }
        set
        {
            data.money = value;
            if (labelMoney)
                labelMoney.text = value.ToString();
        }
    }

    /// <summary>
    /// Keeps the best stars of the level played.
    /// </summary>
    public static void UpdatePointsData(int star, int score)
    {
        int level = CheckpointManger.curryPoint;
        while (data.pointstars.Count <= level)
            data.pointstars.Add(0);
        if (star > data.pointstars[level])
            data.pointstars[level] = star;
        data.Save();
    }
}
