/*
 * Shows the target objects one at a time in array order, advancing each time the timer runs out;
 * after the last it wraps to the first when loop is set, else disables itself.
 */
using UnityEngine;

public class ActiveObjectsByTurn : MonoBehaviour
{
    [SerializeField]
    private GameObject[] targetObjects = new GameObject[0];
    [SerializeField]
    private float duration = 1f;
    [SerializeField]
    private bool loop = true;
    private float durationTimer;
    /// <summary>
    /// Starts at -1 so the first Update, with the timer at zero, moves to index 0.
    /// </summary>
    private int _index = -1;
    private int index
    {
        get
        { 
            return _index;
        }
        set
        {
            for (int i = 0; i < targetObjects.Length; ++i)
            {
                targetObjects[i].SetActive(i == value);
                _index = value;
            }
        }
    }

    void Update()
    {
        if (durationTimer > 0)
            durationTimer -= RealTime.deltaTime;
        else
        {
            if (index < targetObjects.Length - 1)
                ++index; 
            else if (loop)
                index = 0;
            else
                enabled = false;

            durationTimer = duration;
        }
    }
}
