using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Progress : MonoBehaviour
{
    public static Progress Instance;

    public int pointStar;
}
