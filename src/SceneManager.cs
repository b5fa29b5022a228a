using UnityEngine;
using System.Collections;

/// <summary>
/// The first scene's director: the logo plays once the scene's managers have started (the
/// AudioManager that SingleTonManger makes plays its sound), and its end goes on to the map.
/// </summary>
public class SceneManager : MonoBehaviour
{
    public static SceneManager Instance;

    [SerializeField]
    GameObject logo;

    void Awake()
    {
        Instance = this;
    }

    IEnumerator Start()
    {
        yield return null;
        logo.SetActive(true);
    }

    public void GetStart()
    {
        AsyncLoading.Instance.AsyncLoad("main");
    }
}
