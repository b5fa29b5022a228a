/*
 * Delegate type reporting the outcome through one bool, with no time value attached.
 */
using UnityEngine;

public delegate void OnGetTimeComplete(bool isSuccess);
