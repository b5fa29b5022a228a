using UnityEngine;

/// <summary>
/// The level map's bottom bar (share, first charge, star award), which its FreshableButtons point
/// at. Their SetDirty tells it nothing, so it holds no state.
/// </summary>
public class BottomButtonsManager : MonoBehaviour
{
}
