using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuyItems
{
    public void Buy(GameObject button)
    {
        throw new System.NotImplementedException();
    }

    public static void InitIAP()
    {
        throw new System.NotImplementedException();
    }

    public static BuyItems Instance;
}
