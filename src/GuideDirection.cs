/*
 * Four directions numbered 0 to 3; opposite pairs such as Down/Up differ by two.
 */
using UnityEngine;

public enum GuideDirection
{
    Down = 0,
    Right,
    Up,
    Left
}
