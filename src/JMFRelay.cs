using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class JMFRelay
{
    public static void onPieceClick(int x, int y)
    {
    }

    public static void onPiecePress(int[] position)
    {
    }
}
