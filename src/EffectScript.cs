using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the board's effects: the prefab of the effect's type at a position (or flying between two),
/// removed a second later.
/// </summary>
public class EffectScript : MonoBehaviour
{
    [SerializeField]
    GameObject[] effects;

    public void doAnim(EffectType type, Vector3 position)
    {
        doAnim(type, position, position, 0);
    }

    public void doAnim(EffectType type, Vector3 from, Vector3 to, float duration)
    {
        GameObject go = (GameObject)Instantiate(effects[(int)type]);
        go.transform.parent = transform;
        go.transform.position = from;
        LeanTween.move(go, to, duration);
        StartCoroutine(Remove(go, duration + 1));
    }

    IEnumerator Remove(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(go);
    }
}
