using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WidgetStore : WidgetWindowBase
{
    public static WidgetStore Instance;

    OnWidgetClose onClose;

    /// <summary>
    /// Shows the store; onClose runs once when it hides (the level start asks again).
    /// </summary>
    public void Show(OnWidgetClose onClose)
    {
        this.onClose = onClose;
        Show();
    }

    public override void Hide()
    {
        base.Hide();
        OnWidgetClose close = onClose;
        onClose = null;
        if (close != null)
            close();
    }

    public WidgetShop widgetshop;
}
