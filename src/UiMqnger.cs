using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UiMqnger : MonoBehaviour
{
    public static GameData data;

    public int MeonyNum;

    public static void UpdatePointsData(int star, int score)
    {
        throw new System.NotImplementedException();
    }
}
