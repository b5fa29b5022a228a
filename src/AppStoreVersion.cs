using UnityEngine;

/// <summary>
/// A scene setting: true in the App Store build, which sells nothing outside the store of the
/// platform (a failed level then offers no shop).
/// </summary>
public class AppStoreVersion : MonoBehaviour
{
    public static AppStoreVersion Instance;

    public bool IsAppStoreVersion;

    void Awake()
    {
        Instance = this;
    }
}
