using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSettingUI : MonoBehaviour
{
    public static bool refractOn;
}
