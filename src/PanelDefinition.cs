using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelDefinition : MonoBehaviour
{
    public virtual bool isSwitchable(BoardPanel bp)
    {
        throw new System.NotImplementedException();
    }
}
