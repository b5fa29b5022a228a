using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WidgetStarAward : WidgetWindowBase
{
    public void Init()
    {
        throw new System.NotImplementedException();
    }
}
