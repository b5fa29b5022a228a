using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AppStoreVersion : MonoBehaviour
{
    public static AppStoreVersion Instance;

    public bool IsAppStoreVersion;
}
