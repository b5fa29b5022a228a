/*
 * Three moments, Start, Win and Fail, numbered 0, 1 and 2.
 */
using UnityEngine;

public enum GuideMoment
{
    Start,
    Win,
    Fail
}
