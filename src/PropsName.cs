/*
 * Six names numbered 0 to 5 in declaration order, with maxXin last at 5.
 */
using UnityEngine;

public enum PropsName
{
    daoju_yuer,
    daoju_yugou,
    daoju_shijian,
    moping,
    xin,
    maxXin
}
