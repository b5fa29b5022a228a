/*
 * Sets the scale at start to the screen's pixel size plus the two offsets.
 */
using UnityEngine;

public class AutoSetSize : MonoBehaviour
{
    public int WiderBy;
    public int HigherBy;

    // Use this for initialization
    void Start()
    {
        transform.localScale = new Vector3(Screen.width + WiderBy, Screen.height + HigherBy);
    }
}
