using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mail
{
    public Mail(int id, string title, string content, Items[] items)
    {
    }

    public bool HasRead;

    public int ID;
}
