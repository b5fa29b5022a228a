/*
 * Shows the badge and reports fresh when the network time's day count exceeds the one saved under
 * LastShareDate; Awake keeps the last created instance in a static reference.
 */
using UnityEngine;

public class ButtonShareUrl : FreshableButton
{
    private static ButtonShareUrl instance;
    public static ButtonShareUrl Instance { get { return instance; } }
    public WidgetShareUrl widgetshareurl;
    public GameObject countBox;

    private bool isFresh;
    public override bool IsFresh { get { return isFresh; } }

    void Awake()
    {
        instance = this;
    }
    
    // Use this for initialization
    void Start()
    {
        CheckDirty();
    }
    
    public void CheckDirty()
    {
        // Without network the badge and flag keep their last values, but SetDirty still runs.
        if (NetTime.NetReachable)
        {
            if (((int)(NetTime.LatestTime - NetTime.BaseDate).TotalDays) > PlayerPrefs.GetInt("LastShareDate", 0))
            {
                countBox.SetActive(true);
                isFresh = true;
            }
            else
            {
                countBox.SetActive(false);
                isFresh = false;
            }
        }
        SetDirty();
    }
}
