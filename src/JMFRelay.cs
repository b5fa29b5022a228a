using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class JMFRelay
{
    public static void onPieceClick(int x, int y)
    {
        throw new System.NotImplementedException();
    }

    public static void onPiecePress(int[] position)
    {
        throw new System.NotImplementedException();
    }
}
