using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's saved data in PlayerPrefs: diamonds, props held (indexed by PropsName) and the stars
/// of each level won (the count is the number of levels unlocked beyond the first).
/// </summary>
public class GameData
{
    public int money;
    public int[] propsNum;
    public List<int> pointstars;

    public GameData()
    {
        money = PlayerPrefs.GetInt("money", 0);
        propsNum = new int[System.Enum.GetNames(typeof(PropsName)).Length];
        List<int> props = Read("propsNum");
        for (int i = 0; i < props.Count && i < propsNum.Length; i++)
            propsNum[i] = props[i];
        pointstars = Read("pointstars");
    }

    static List<int> Read(string key)
    {
        List<int> list = new List<int>();
        foreach (string s in PlayerPrefs.GetString(key, "").Split(','))
        {
            if (s.Length > 0)
                list.Add(int.Parse(s));
        }
        return list;
    }

    public void Save()
    {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetString("propsNum", string.Join(",", System.Array.ConvertAll(propsNum, n => n.ToString())));
        PlayerPrefs.SetString("pointstars", string.Join(",", pointstars.ConvertAll(n => n.ToString()).ToArray()));
    }
}
