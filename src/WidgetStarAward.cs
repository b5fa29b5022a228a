using UnityEngine;

/// <summary>
/// Awards for the stars held (all levels' stars together), in the order of starsNeeded; how many
/// were claimed is kept in PlayerPrefs. Init shows on the button how many can be claimed.
/// </summary>
public class WidgetStarAward : WidgetWindowBase
{
    const string claimedKey = "StarAwardsClaimed";

    [SerializeField]
    ButtonStarAward button;
    [SerializeField]
    int[] starsNeeded = new int[0];
    [SerializeField]
    int[] diamonds = new int[0];

    public void Init()
    {
        int stars = 0, count = 0;
        foreach (int s in UiMqnger.data.pointstars)
            stars += s;
        for (int i = PlayerPrefs.GetInt(claimedKey, 0); i < starsNeeded.Length && stars >= starsNeeded[i]; i++)
            count++;
        button.awardActiveCount = count;
        button.countBox.SetActive(count > 0);
        button.countLabel.text = count.ToString();
        button.SetDirty();
    }

    /// <summary>
    /// Claims every award the stars reach: their diamonds are added.
    /// </summary>
    public void Claim()
    {
        int claimed = PlayerPrefs.GetInt(claimedKey, 0);
        for (int i = 0; i < button.awardActiveCount; i++)
            UiMqnger.data.money += diamonds[claimed + i];
        Auxfun.uim.MeonyNum = UiMqnger.data.money;
        UiMqnger.data.Save();
        PlayerPrefs.SetInt(claimedKey, claimed + button.awardActiveCount);
        Init();
    }
}
