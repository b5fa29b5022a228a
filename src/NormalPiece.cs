/// <summary>
/// A plain fish: destroying it counts its colour's Fish goal.
/// </summary>
public class NormalPiece : PieceDefinition
{
    public override void onPieceDestroyed(GamePiece gp)
    {
        wc.ClearOrCollect((WinRequirement)((int)WinRequirement.FishBlue << gp.slotNum));
    }
}
