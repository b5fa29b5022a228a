using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Items
{
    public Items(int item, int count)
    {
    }

    public int count;

    public int item;
}
