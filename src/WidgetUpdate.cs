using System;
using UnityEngine;
using ClientUse;

/// <summary>
/// The version check when the map starts: a versionNum from the server above the game's own offers
/// the update page through a center message; the same or an older one, or no answer, says nothing.
/// </summary>
public class WidgetUpdate : WidgetWindowBase
{
    [SerializeField]
    float versionNum = 1f;
    [SerializeField]
    string updateUrl;

    public void CheckVersion()
    {
        MyService.Instance.CheckVersionAsyc("android", OnCheckVersion);
    }

    void OnCheckVersion(object o)
    {
        string answer = o as string;
        if (string.IsNullOrEmpty(answer) || Convert.ToSingle(TableParams.DecodeFromString_noEncypt(answer)["versionNum"]) <= versionNum)
            return;
        ContainerWidgets.Instance.CenterMessage("发现新版本，现在就去更新吗？", "更  新", "以后再说", OpenUpdate, null);
    }

    void OpenUpdate()
    {
        Application.OpenURL(updateUrl);
    }
}
