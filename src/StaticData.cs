using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class StaticData
{
    public static PayWay PayWay;
}
