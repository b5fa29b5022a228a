using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WidgetWindowBase : MonoBehaviour
{
    protected virtual void Awake()
    {
        throw new System.NotImplementedException();
    }

    public virtual void Hide()
    {
        throw new System.NotImplementedException();
    }

    public bool isSure;

    public virtual void Show()
    {
        throw new System.NotImplementedException();
    }

    protected virtual void Start()
    {
        throw new System.NotImplementedException();
    }

    public TweenScale tweenscale;
}
