using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WidgetShop : MonoBehaviour
{
    public void SetIndex0()
    {
        throw new System.NotImplementedException();
    }

    public void SetIndex1()
    {
        throw new System.NotImplementedException();
    }

    public void SetIndex2()
    {
        throw new System.NotImplementedException();
    }
}
