using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneManager : MonoBehaviour
{
    public void GetStart()
    {
        throw new System.NotImplementedException();
    }

    public static SceneManager Instance;
}
