/// <summary>
/// The shared references that the game's components set when they wake.
/// </summary>
public static class Auxfun
{
    public static GameManager gm;
    public static propsManger pm;
    public static UiMqnger uim;
    public static SpecialWinCondition wc;
    public static WidgetWin ww;
    public static WidgetLose wl;
    public static WidgetBuy wb;
    public static WidgetSetup ws;
}
