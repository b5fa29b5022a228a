using UnityEngine;

/// <summary>
/// The level lost: its score; its buttons go to the map or replay through WidgetSetup.
/// </summary>
public class WidgetLose : WidgetWindowBase
{
    [SerializeField]
    UILabel labelScore;

    public override void Show()
    {
        labelScore.text = Auxfun.gm.score.ToString();
        base.Show();
    }
}
