using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class propsManger : MonoBehaviour
{
    void Awake()
    {
        Auxfun.pm = this;
    }

    public props[] allprops;

    public int magical;

    public UILabel message;

    public void PayForRelive(PropOptionWhenFail option)
    {
        throw new System.NotImplementedException();
    }

    public void PropSave()
    {
        throw new System.NotImplementedException();
    }

    public void Raffle(string propName, int count)
    {
        throw new System.NotImplementedException();
    }

    public bool startUseProp;

    public bool tips;

    public void usePropForLose(props prop, PropOptionWhenFail option, IAPProductEnum product)
    {
        throw new System.NotImplementedException();
    }
}
