using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AsyncLoading : MonoBehaviour
{
    public static AsyncLoading Instance;

    void Awake()
    {
        Instance = this;
    }

    public void AsyncLoad(string sceneName)
    {
        throw new System.NotImplementedException();
    }

    public void Hide()
    {
        Debug.Log("AsyncLoading hidden");
    }

    public void SetLabel(string label)
    {
        Debug.Log("AsyncLoading: " + label);
    }

    public void Show(string label)
    {
        Debug.Log("AsyncLoading: " + label);
    }
}
