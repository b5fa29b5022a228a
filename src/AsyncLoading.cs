using UnityEngine;
using System.Collections;

/// <summary>
/// The loading screen, kept across scene loads: its label and a loading tip show while a scene
/// loads, and while other work (the level update) reports its progress through Show/SetLabel/Hide.
/// </summary>
public class AsyncLoading : MonoBehaviour
{
    public static AsyncLoading Instance;

    [SerializeField]
    GameObject window;
    [SerializeField]
    UILabel label;
    [SerializeField]
    UILabel labelTip;
    [SerializeField]
    string loadingText = "加载中...";

    /// <summary>
    /// Shown by Show until Hide; a scene load waits for it.
    /// </summary>
    bool busy;

    void Awake()
    {
        // The first scene loaded again keeps the loading screen it has.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void AsyncLoad(string sceneName)
    {
        StartCoroutine(Load(sceneName));
    }

    IEnumerator Load(string sceneName)
    {
        while (busy)
            yield return null;
        Open(loadingText);
        yield return null;
        // Back from a level, the map opens that level's start dialog again.
        if (sceneName == "main" && Application.loadedLevelName == LevelBubble.sceneName)
            ContainerWidgets.isReturnFromPoint = true;
        Application.LoadLevel(sceneName);
        yield return null;
        if (!busy)
            window.SetActive(false);
    }

    void Open(string text)
    {
        label.text = text;
        string[] tips = DataRwer.ReadLoadingTips().Split(new[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
        labelTip.text = tips.Length > 0 ? tips[Random.Range(0, tips.Length)] : "";
        window.SetActive(true);
    }

    public void Show(string label)
    {
        busy = true;
        Open(label);
    }

    public void SetLabel(string label)
    {
        this.label.text = label;
    }

    public void Hide()
    {
        busy = false;
        window.SetActive(false);
    }
}
