using UnityEngine;

/// <summary>
/// The level lost: its score; its buttons go to the map or replay, costing no heart beyond the one the loss took (WidgetSetup's Leave and Replay).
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

    public void Map()
    {
        WidgetSetup.Instance.Leave();
    }

    public void Replay()
    {
        WidgetSetup.Instance.Replay();
    }
}
