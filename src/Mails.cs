using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's mails, kept in PlayerPrefs as JSON. Read returns the stored mails, lowest ID first,
/// and keeps that list as the one Save writes back, so the list a caller read and changed is saved.
/// </summary>
public class Mails : List<Mail>
{
    const string mailsKey = "Mails";

    static Mails current = new Mails();

    public Mails()
    {
    }

    public static Mails Read()
    {
        current = new Mails();
        string json = PlayerPrefs.GetString(mailsKey, "");
        if (json != "")
            current.AddRange(JsonMapper.ToObject<Mail[]>(json));
        current.Sort((a, b) => a.ID - b.ID);
        return current;
    }

    public static void Save()
    {
        PlayerPrefs.SetString(mailsKey, JsonMapper.ToJson(current));
    }
}
