using UnityEngine;

/// <summary>
/// Itme types that used to define which group that the item belongs to
/// </summary>
public enum ItemType
{
    /// <summary>
    /// Declaration order sets the numeric values, with Hook at zero.
    /// </summary>
    Hook,
    Bait,
    Timer,
}
