using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TweenIce : MonoBehaviour
{
    public float duration;

    public float maxalpha;

    public float maxpower;

    public OnComplete onComplete;

    public bool show;
}
