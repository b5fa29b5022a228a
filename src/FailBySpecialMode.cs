using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum FailBySpecialMode
{
    Bomb, Insect, Virus
}
