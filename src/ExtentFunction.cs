using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class ExtentFunction
{
    public static float AverageValue(List<float> values)
    {
        throw new System.NotImplementedException();
    }

    public static string GetName(this ItemType item)
    {
        throw new System.NotImplementedException();
    }

    public static LevelPillar LevelPillar(this GameObject go)
    {
        throw new System.NotImplementedException();
    }

    public static int NodesCount(this List<GameObject> pillars)
    {
        throw new System.NotImplementedException();
    }

    public static GameObject RandomOne(this GameObject[] array)
    {
        throw new System.NotImplementedException();
    }

    public static Vector2 RandomPoint(this Rect rect)
    {
        throw new System.NotImplementedException();
    }

    public static string RemoveSpaceAndReturn(this string str)
    {
        throw new System.NotImplementedException();
    }
}
