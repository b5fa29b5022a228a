/// <summary>
/// Adds nothing to PanelDefinition; the game scene puts it first in panelTypes.
/// </summary>
public class BasicPanel : PanelDefinition
{
}
