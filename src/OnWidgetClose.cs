/*
 * Declares a parameterless delegate type with no arguments or return value.
 */
using UnityEngine;

public delegate void OnWidgetClose();
