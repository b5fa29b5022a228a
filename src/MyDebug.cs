/*
 * Keeps one persistent on-screen log window. The first MyDebug to wake becomes the static
 * Instance, and Log sends text through it into a shared StringBuilder that OnGUI draws every frame
 * in a draggable window. Minimizing swaps between a lower-half panel and a small corner box, and
 * each one remembers where it was last dragged.
 */
using UnityEngine;
using System.Text;

public class MyDebug : MonoBehaviour {
    private static MyDebug Instance = null;
    private static bool hasInScene = false;
    private static StringBuilder sb = new StringBuilder();
    /// <summary>
    /// These are read once when the class initializes, so later screen size changes do not resize
    /// the window.
    /// </summary>
    private static int windowW = Screen.width - 20;
    private static int windowH = Screen.height / 2;
    private bool isMin = false;
    private int lineIndex = 0;

    private Rect windowRectCurrent;
    private Rect windowRectMax = new Rect(10, windowH, windowW, windowH);
    private Rect rLabel = new Rect(6, 20, windowW - 12, windowH - 30);
    private Rect rBtnClose = new Rect(windowW - 80, windowH - 60, 70, 50);
    private Rect rBtnMin = new Rect(windowW - 160, windowH - 60, 70, 50);

    private Rect windowRectMin = new Rect(Screen.width - 80, Screen.height - 130, 80, 130);
    private Rect rBtnMax = new Rect(4, 70, 70, 50);

    public static void Log(string msg)
    {
        // Without a live instance the message is dropped and is not printed to the console either.
        if (Instance == null)
        {
            return;
        }

        Instance.ShowMsg(msg);
        print(msg);
    }

    void Awake()
    {
        if (hasInScene)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        hasInScene = true;
        Instance = this;

        windowRectCurrent = windowRectMax;
    }

    void OnGUI()
    {
        GUI.depth = -1000;  
        windowRectCurrent = GUI.Window(0, windowRectCurrent, DoMyWindow, "debug");
    }

    public void ShowMsg(string msg)
    {
        if (++lineIndex >= 1000)
        {
            lineIndex = 0;
        }
        // Adding 1000 and dropping the first digit pads the index to three digits, e.g. 7 gives
        // "1007" and then "007". After 999 the index wraps to 0 and shows "000".
        string s = string.Empty + (lineIndex + 1000);
        s = s.Substring(1);
        // Inserting at the front keeps the newest line on top.
        sb.Insert(0, s + ": " + msg + "\n");
    }

    void DoMyWindow(int windowID)
    {
        Color oldColor = GUI.color;

        if (isMin)
        {
            if (GUI.Button(rBtnMax, "Max"))
            {
                windowRectMin = windowRectCurrent;
                windowRectCurrent = windowRectMax;
                isMin = false;
            }
        }
        else
        {
            int textSize = GUI.skin.label.fontSize;
            // The label style is shared by every label, so its size is restored right after
            // drawing.
            GUI.skin.label.fontSize = 30;

            GUI.Label(rLabel, sb.ToString());
            GUI.skin.label.fontSize = textSize;

            if (GUI.Button(rBtnClose, "Close"))
            {
                // Clearing the statics lets a later MyDebug register itself again.
                hasInScene = false;
                Instance = null;
                Destroy(gameObject);
            }

            if (GUI.Button(rBtnMin, "Min"))
            {
                windowRectMax = windowRectCurrent;
                windowRectCurrent = windowRectMin;
                isMin = true;
            }
        }

        GUI.color = oldColor;
        // A rectangle larger than any window makes the whole window a drag handle.
        GUI.DragWindow(new Rect(0, 0, 10000, 10000));
    }
}
