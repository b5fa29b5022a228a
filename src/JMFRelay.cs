/// <summary>
/// Hands the touches on the board's cells to the prop in use.
/// </summary>
public static class JMFRelay
{
    /// <summary>
    /// A tap on a cell: the prop waiting for a target takes it (a refused cell keeps it waiting).
    /// </summary>
    public static void onPieceClick(int x, int y)
    {
        propsManger pm = Auxfun.pm;
        if (pm.startUseProp && !Auxfun.gm.gamePause && !CheckWin.Instance.isGameOver)
        {
            pm.usingProp.usingGameProps(new int[] { x, y });
            pm.tips = pm.startUseProp;
        }
    }

    /// <summary>
    /// The press that comes with each click: the click does the work.
    /// </summary>
    public static void onPiecePress(int[] position)
    {
    }
}
