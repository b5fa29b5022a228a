/*
 * Declares a parameterless delegate type; handlers receive no payment details.
 */
using UnityEngine;

public delegate void OnPayCanceled();
