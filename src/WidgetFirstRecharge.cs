using UnityEngine;

/// <summary>
/// The first-charge offer: its button shows until a first purchase is paid.
/// </summary>
public class WidgetFirstRecharge : WidgetWindowBase
{
    /// <summary>
    /// 1 once a first purchase was paid.
    /// </summary>
    public const string FirstRechargeKey = "HasFirstRecharge";

    [SerializeField]
    GameObject button;

    public void Init()
    {
        button.SetActive(PlayerPrefs.GetInt(FirstRechargeKey, 0) == 0);
    }
}
