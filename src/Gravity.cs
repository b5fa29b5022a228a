/*
 * Four direction values, UP, DOWN, LEFT, RIGHT, implicitly numbered 0 to 3.
 */
using UnityEngine;

public enum Gravity
{
    UP,
    DOWN,
    LEFT,
    RIGHT
}
