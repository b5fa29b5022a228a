using UnityEngine;

/// <summary>
/// The level won: its stars and score; its buttons go to the map or replay, costing no heart (WidgetSetup's Leave and Replay).
/// </summary>
public class WidgetWin : WidgetWindowBase
{
    [SerializeField]
    UILabel labelStars;
    [SerializeField]
    UILabel labelScore;

    public override void Show()
    {
        int stars = Progress.Instance.pointStar;
        labelStars.text = new string('★', stars) + new string('☆', 3 - stars);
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
