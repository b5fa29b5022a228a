using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TweenFlowWater : MonoBehaviour
{
    public float duration;

    public float maxpower;

    public OnComplete onComplete;

    public bool show;
}
