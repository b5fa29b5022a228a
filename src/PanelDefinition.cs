using UnityEngine;

public class PanelDefinition : MonoBehaviour
{
    /// <summary>
    /// Whether the piece on the panel may be swapped and may flow.
    /// </summary>
    public virtual bool isSwitchable(BoardPanel bp)
    {
        return true;
    }
}
