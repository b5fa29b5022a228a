using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectScript : MonoBehaviour
{
    public void doAnim(EffectType type, Vector3 position)
    {
        throw new System.NotImplementedException();
    }

    public void doAnim(EffectType type, Vector3 from, Vector3 to, float duration)
    {
        throw new System.NotImplementedException();
    }
}
