using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WidgetShop : MonoBehaviour
{
    /// <summary>
    /// The shop's tabs: 0 items, 1 diamonds, 2 package.
    /// </summary>
    [SerializeField]
    GameObject[] pages = new GameObject[0];

    public void SetIndex0()
    {
        throw new System.NotImplementedException();
    }

    public void SetIndex1()
    {
        for (int i = 0; i < pages.Length; i++)
            pages[i].SetActive(i == 1);
    }

    public void SetIndex2()
    {
        throw new System.NotImplementedException();
    }
}
