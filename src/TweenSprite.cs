using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TweenSprite : MonoBehaviour
{
    public float duration;

    public OnComplete onComplete;

    public bool show;
}
