using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WidgetBuy : WidgetWindowBase
{
    public static WidgetBuy Instance;
}
