/*
 * Six values whose name suffixes 00 to 05 match their ordinals.
 */
using UnityEngine;

public enum PhotoNames
{
    TouXiang_00,
    TouXiang_01,
    TouXiang_02,
    TouXiang_03,
    TouXiang_04,
    TouXiang_05
}
