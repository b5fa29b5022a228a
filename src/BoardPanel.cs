using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoardPanel
{
    public BoardPanel(PanelDefinition pnd, int durability, Board master)
    {
    }

    public int durability;

    public PanelDefinition pnd;
}
