using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum EffectType
{
    BigBomb, CHANGECOLOR, Conver2Special, DESTROY, ICEAROOW, Longjuanfeng, SlashDown
}
