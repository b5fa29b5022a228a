using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AsyncLoading : MonoBehaviour
{
    public void AsyncLoad(string sceneName)
    {
        throw new System.NotImplementedException();
    }

    public void Hide()
    {
        throw new System.NotImplementedException();
    }

    public static AsyncLoading Instance;

    public void SetLabel(string label)
    {
        throw new System.NotImplementedException();
    }

    public void Show(string label)
    {
        throw new System.NotImplementedException();
    }
}
