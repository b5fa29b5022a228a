/*
 * Star award button that counts as fresh whenever awardActiveCount is non-zero, and initializes
 * its widget at start.
 */
using UnityEngine;

public class ButtonStarAward : FreshableButton
{
    public int awardActiveCount;
    public WidgetStarAward widgetStarAward;
    public GameObject countBox;
    public UILabel countLabel;

    public override bool IsFresh { get { return awardActiveCount != 0;} }

    // Use this for initialization
    void Start()
    {
        widgetStarAward.Init();
    }
}
