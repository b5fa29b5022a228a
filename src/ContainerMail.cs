using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ContainerMail : MonoBehaviour
{
    public void FoldUpNow()
    {
        throw new System.NotImplementedException();
    }

    public int Index;

    public bool IsFoldUp;

    public Mail Mail;

    public Transform parent;

    public UIWidget textWindow;
}
