/*
 * Delegate type passing a WinRequirement, an int remaining count and a Vector3 position.
 */
using UnityEngine;

public delegate void OnCollect_delegate(WinRequirement reqType, int collectRemain, Vector3 boardPos);
