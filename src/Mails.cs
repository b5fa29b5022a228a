using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mails : List<Mail>
{
    public Mails()
    {
    }

    public static Mails Read()
    {
        throw new System.NotImplementedException();
    }

    public static void Save()
    {
        throw new System.NotImplementedException();
    }
}
