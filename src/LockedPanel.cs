/// <summary>
/// Ice: its fish stays in place; a hit cracks the ice, and the Locked goal counts when it breaks.
/// </summary>
public class LockedPanel : PanelDefinition
{
    public override bool isSwitchable(BoardPanel bp)
    {
        return false;
    }
}
