using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WidgetDropItems : WidgetWindowBase
{
    public void Drop(params Items[] items)
    {
        throw new System.NotImplementedException();
    }

    public static WidgetDropItems Instance;
}
