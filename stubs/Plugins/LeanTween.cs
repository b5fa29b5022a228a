// Stands in for the LeanTween library: LeanTween.move(GameObject, Vector3, float) moves the object's position
// there over the time (game time, linear). The LeanTween component itself is the runner, made on demand.
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject gameObject;
    internal Vector3 from, to;
    internal float time, passed;
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    readonly List<LTDescr> moves = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        if (!runner) runner = new GameObject("LeanTween").AddComponent<LeanTween>();
        LTDescr d = new LTDescr { gameObject = gameObject, from = gameObject.transform.position, to = to, time = time };
        runner.moves.Add(d);
        return d;
    }

    void Update()
    {
        foreach (LTDescr d in moves.ToArray())
        {
            d.passed += Time.deltaTime;
            float f = d.time > 0f ? Mathf.Clamp(d.passed / d.time, 0f, 1f) : 1f;
            if (d.gameObject) d.gameObject.transform.position = d.from + (d.to - d.from) * f;
            if (f >= 1f || !d.gameObject) moves.Remove(d);
        }
    }
}
