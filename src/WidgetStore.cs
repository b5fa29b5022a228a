using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WidgetStore : WidgetWindowBase
{
    public static WidgetStore Instance;

    public void Show(OnWidgetClose onClose)
    {
        throw new System.NotImplementedException();
    }

    public WidgetShop widgetshop;
}
