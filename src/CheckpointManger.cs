using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class CheckpointManger
{
    public static int curryPoint;
}
