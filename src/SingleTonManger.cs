/*
 * Instantiates the AudioManager prefab only when no AudioManager instance exists yet, so a second
 * copy is not created.
 */
using UnityEngine;

public class SingleTonManger : MonoBehaviour
{
    [SerializeField]
    GameObject audioManger;

    void Awake()
    {
        if (AudioManager.Instance == null)
        {
            Instantiate(audioManger);
        }
    }
}
