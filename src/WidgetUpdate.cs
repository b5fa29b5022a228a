using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WidgetUpdate : WidgetWindowBase
{
    public void CheckVersion()
    {
        throw new System.NotImplementedException();
    }
}
