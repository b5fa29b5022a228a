using UnityEngine;

/// <summary>
/// The shop's tabs: 0 items (for diamonds), 1 diamonds, 2 package (items for money).
/// </summary>
public class WidgetShop : MonoBehaviour
{
    [SerializeField]
    GameObject[] pages = new GameObject[0];

    public void SetIndex0()
    {
        SetIndex(0);
    }

    public void SetIndex1()
    {
        SetIndex(1);
    }

    public void SetIndex2()
    {
        SetIndex(2);
    }

    void SetIndex(int index)
    {
        for (int i = 0; i < pages.Length; i++)
            pages[i].SetActive(i == index);
    }
}
