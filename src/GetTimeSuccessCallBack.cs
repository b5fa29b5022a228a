/*
 * Declares a delegate type whose handlers receive a single DateTime value.
 */
using UnityEngine;
using System;

public delegate void GetTimeSuccessCallBack(DateTime time);
