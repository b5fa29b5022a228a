using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Flotage : MonoBehaviour
{
    public Rect rect;
}
