using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameData
{
    public int money;

    public List<int> pointstars;

    public int[] propsNum;

    public void Save()
    {
        throw new System.NotImplementedException();
    }
}
