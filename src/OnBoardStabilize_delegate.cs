/*
 * Declares a parameterless delegate type that carries no data to its handlers.
 */
using UnityEngine;

public delegate void OnBoardStabilize_delegate();
