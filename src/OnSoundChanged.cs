using UnityEngine;

/// <summary>
/// Carries the new sound level.
/// </summary>
public delegate void OnSoundChanged(float sound);
