using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WidgetFirstRecharge : WidgetWindowBase
{
    public void Init()
    {
        throw new System.NotImplementedException();
    }
}
