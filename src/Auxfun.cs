using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class Auxfun
{
    public static GameManager gm;

    public static propsManger pm;

    public static UiMqnger uim;

    public static WidgetBuy wb;

    public static SpecialWinCondition wc;

    public static WidgetLose wl;

    public static WidgetSetup ws;

    public static WidgetWin ww;
}
