/// <summary>
/// The panel under a cell. durability counts the hits a locked panel takes beyond the first; it
/// breaks below 0.
/// </summary>
public class BoardPanel
{
    public PanelDefinition pnd;
    public int durability;

    public BoardPanel(PanelDefinition pnd, int durability, Board master)
    {
        this.pnd = pnd;
        this.durability = durability;
    }
}
