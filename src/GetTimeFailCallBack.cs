/*
 * Declares a parameterless delegate type; its handlers receive no failure details.
 */
using UnityEngine;

public delegate void GetTimeFailCallBack();
