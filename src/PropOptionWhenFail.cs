/*
 * Three options, Prop, Diamond and Money, numbered 0 to 2 in declaration order.
 */
using UnityEngine;

public enum PropOptionWhenFail
{
    Prop,
    Diamond,
    Money
}
