/*
 * Three mask kinds, Sprite, FlowWater and Ice, numbered 0 to 2.
 */
using UnityEngine;

public enum TypeOfMask
{
    Sprite,
    FlowWater,
    Ice
}
