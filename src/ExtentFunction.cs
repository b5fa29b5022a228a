/*
 * Static helpers and extension methods for the game: averaging floats, naming item types, reading
 * a pillar's LevelPillar component, drawing a random array element or a point in a Rect, and
 * stripping spaces and line breaks from text.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ExtentFunction
{
    public static float AverageValue(List<float> values)
    {
        float sum = 0;
        foreach (float v in values)
            sum += v;
        // An empty list returns 0 instead of dividing 0 by 0.
        return values.Count == 0 ? 0 : sum / values.Count;
    }

    public static string GetName(this ItemType item)
    {
        switch (item)
        {
            case ItemType.Hook: return "鱼钩";
            case ItemType.Bait: return "鱼饵";
            // Any item type other than Hook and Bait gets this name.
            default: return "计时器";
        }
    }

    public static LevelPillar LevelPillar(this GameObject go)
    {
        return go.GetComponent<LevelPillar>();
    }

    /// <summary>
    /// The level nodes of all the pillars together.
    /// </summary>
    public static int NodesCount(this List<GameObject> pillars)
    {
        int count = 0;
        foreach (GameObject go in pillars)
            count += go.LevelPillar().NodesCount;
        return count;
    }

    public static GameObject RandomOne(this GameObject[] array)
    {
        // Random.Range with int arguments excludes the maximum, so every index from 0 to Length -
        // 1 can be drawn; an empty array throws.
        return array[Random.Range(0, array.Length)];
    }

    public static Vector2 RandomPoint(this Rect rect)
    {
        return new Vector2(Random.Range(rect.xMin, rect.xMax), Random.Range(rect.yMin, rect.yMax));
    }

    /// <summary>
    /// The text without its spaces and line breaks.
    /// </summary>
    public static string RemoveSpaceAndReturn(this string str)
    {
        return str.Replace(" ", "").Replace("\r", "").Replace("\n", "");
    }
}
