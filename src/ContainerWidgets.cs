/*
 * Scene hub for shared UI: keeps the last created instance in a static reference and offers entry
 * points that open the store, helpers, level start, payment and handbook widgets and show the
 * center message, with or without a dimming mask. At start it settles the refraction effect: a
 * saved choice wins; otherwise the OpenGL version is read and cached, below 3 turns the flowing
 * water and refraction off, and from 3 up it samples 20 frames and proposes turning refraction off
 * when their average frame rate is under minFpsRefract.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContainerWidgets : MonoBehaviour
{
    /// <summary>
    /// Saved refraction choice: 1 on, 0 off; a missing key reads as -1, meaning nothing has been
    /// chosen yet.
    /// </summary>
    public const string refractEffectOnKey = "IsRefractionEffectOn";
    /// <summary>
    /// Caches the parsed OpenGL version, with 0 meaning not yet read.
    /// </summary>
    const string openGlVersionKey = "OpenGLVersion";

    private static ContainerWidgets instance;
    public static ContainerWidgets Instance { get { return instance; } }

    [SerializeField]
    private bool autoUpdate;
    [SerializeField]
    private int minFpsRefract;
    [SerializeField]
    private GameObject blackMask;
    [SerializeField]
    private GameObject flowWater;
    [SerializeField]
    private GameObject ice;
    [SerializeField]
    private GameObject loadingPrefab;
    [SerializeField]
    private ContainerCenterMessage containerCenterMessage;
    [SerializeField]
    private WidgetStore widgetStore;
    [SerializeField]
    private WidgetUpdate widgetUpdate;
    [SerializeField]
    private WidgetWin widgetWin;
    [SerializeField]
    private WidgetLose widgetLose;
    [SerializeField]
    private WidgetPlayerInfo widgetPlayerInfo;
    [SerializeField]
    private WidgetMail widgetMail;
    [SerializeField]
    private WidgetPayWay widgetPayway;
    [SerializeField]
    private WidgetBuy widgetBuy;
    /// <summary>
    /// In the scene named main the value comes from the player info widget; elsewhere it is parsed
    /// from the saved USER_ID string, giving 0 when nothing is saved.
    /// </summary>
    public int Id
    {
        get
        {
            if (Application.loadedLevelName == "main")
                return widgetPlayerInfo.Id;
            return int.Parse(PlayerPrefs.GetString("USER_ID", "0"));
        }
    }
    /// <summary>
    /// Same source rule as Id, with USER_PASSWORD as the saved fallback.
    /// </summary>
    public int IdKey
    {
        get
        {
            if (Application.loadedLevelName == "main")
                return widgetPlayerInfo.IdKey;
            return int.Parse(PlayerPrefs.GetString("USER_PASSWORD", "0"));
        }
    }
    [SerializeField]
    private WidgetItemSkillHelper widgetHelper;
    [SerializeField]
    private WidgetLevelStart widgetLevelStart;
    [SerializeField]
    private WidgetCloseTest widgetClosedTest;
    [SerializeField]
    private bool isClosedTest;

    [SerializeField]
    private GameObject slashDownEffect;
    public WidgetSetup widgetSetup;
    [SerializeField]
    private WidgetHandBook widgetHandBook;
    /// <summary>
    /// Set by ContainerCenterMessage.Show and cleared by its Hide.
    /// </summary>
    public static bool CenterMessageShowing = false;

    /// <summary>
    /// Reports whichever mask the current refraction setting uses: ice when on, the black mask when
    /// off.
    /// </summary>
    public bool isMaskOn { get { return GameSettingUI.refractOn ? ice.activeSelf : blackMask.activeSelf; } }
    #region static fields
    public static bool isReturnFromPoint;
    #endregion
    #region Not Belong To Multi-Screen
    /// <summary>
    /// Frame rate samples taken while checkBegin is set; checkCount counts them up to 20.
    /// </summary>
    private int checkCount = 0;
    private bool checkBegin;
    List<float> fpses = new List<float>();
    #endregion
    void Awake()
    {
        // Requests 25 frames per second; the frame rate samples below are taken under this
        // request.
        Application.targetFrameRate = 25;

        instance = this;

        // Hands the win, lose and buy widgets to static fields on Auxfun.
        Auxfun.ww = widgetWin;
        Auxfun.wl = widgetLose;

        if (Application.loadedLevelName.CompareTo("main") == 0)
        {
            widgetPlayerInfo.GetPlayerInfo();//初始化PlayerInfo
        }


        Auxfun.wb = widgetBuy;
    }

    void Start()
    {

          int isCTest = PlayerPrefs.GetInt("ClosedTestCodeKey", 0);
          if (isClosedTest && isCTest == 0)//只有不是公测版且激活码为0 才弹出激活码窗口
              widgetClosedTest.Show();


        int isEffectOn = PlayerPrefs.GetInt(refractEffectOnKey, -1);
        if (isEffectOn == -1)
        {
            // Starts from the cached version and parses the device string only when that cache is
            // 0; a parse that again yields 0 is retried on the next start.
            float GLVersion = PlayerPrefs.GetFloat(openGlVersionKey, 0);
            if (PlayerPrefs.GetFloat(openGlVersionKey, 0) == 0)
            {
                string gd = SystemInfo.graphicsDeviceVersion;
                // Expects the third space-separated token to be a number with a point, whatever the
                // culture. For example, "OpenGL ES 3.0" gives 3; anything else reads as 0.
                string[] version = gd.Split(' ');
                float.TryParse(version.Length > 2 ? version[2] : "", System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out GLVersion);
                PlayerPrefs.SetFloat(openGlVersionKey, GLVersion);
            }
            // An unread or unparsed version counts as below 3. Nothing is saved under
            // refractEffectOnKey on this path, so the detection runs again on each start.
            if (GLVersion < 3f)
            {

                ToggleFlowWater(false);
                GameSettingUI.refractOn = false;
            }
            else
            {
                ToggleFlowWater(true);
                // refractOn is not changed here; only the water is shown and the frame sampling
                // begins.
                checkBegin = true;//是否检测帧数进行折射
            }
        }
        else if (isEffectOn == 0)
        {
            ToggleFlowWater(false);
            GameSettingUI.refractOn = false;
        }
        else
        {
            ToggleFlowWater(true);
            GameSettingUI.refractOn = true;
        }

        // The version check needs both the flag and an assigned widget.
        if(autoUpdate && widgetUpdate)
            widgetUpdate.CheckVersion();

        if (widgetMail)
            widgetMail.GetMails();
    }
    #region Not Belong To Multi-Screen
    void Update()
    {
        if (checkBegin)
        {
            // Samples the first 20 frames of Update, then decides once.
            if (checkCount < 20)
            {
                CheckEffectFps();
            }
            else
            {
                // Sure calls RefractOff and cancel RefractOn; neither saves the choice, so unless
                // the player sets it, sampling repeats on the next launch. If another message is
                // already open the prompt is skipped, and checkBegin still ends the check.
                if (ExtentFunction.AverageValue(fpses) < minFpsRefract)
                {
                    CenterMessageWithMask("亲，我发现您的设备在开启所有特效的情况下貌似有点卡哦，强烈建议您[dd5533]关闭折射特效[-]！（还可以在[dd5533]设置[-]面板中自行设置）", "好   的", "不", RefractOff, RefractOn);
                }
                checkBegin = false;
            }
        }
    }
    private void CheckEffectFps()
    {
        // For example, a 0.05 second frame adds 20 fps.
        float currentFps = (1 / Time.deltaTime);
        fpses.Add(currentFps);
        checkCount++;
    }
    private void RefractOn()
    {
        GameSettingUI.refractOn = true;
    }
    private void RefractOff()
    {
        ToggleFlowWater(false);
        GameSettingUI.refractOn = false;
    }
    #endregion
    /// <summary>
    /// These overloads flip the object's current active state.
    /// </summary>
    private void ToggleBlackMask()
    {
        ToggleBlackMask(!blackMask.activeSelf);
    }

    private void ToggleFlowWater()
    {
        ToggleFlowWater(!flowWater.activeSelf);
    }

    private void ToggleIce()
    {
        ToggleIce(!ice.activeSelf);
    }

    /// <summary>
    /// Hiding hands TweenMask a method that deactivates the object; showing passes no callback.
    /// </summary>
    private void ToggleBlackMask(bool show)
    {
        TweenMask tm = blackMask.GetComponent<TweenMask>();
        if (show)
            tm.Show(null);
        else
            tm.Hide(ActiveFalseBlackMask);
    }

    private void ActiveFalseBlackMask()
    {
        blackMask.SetActive(false);
    }

    private void ToggleFlowWater(bool show)
    {
        TweenMask tm = flowWater.GetComponent<TweenMask>();
        if (show)
            tm.Show(null);
        else
            tm.Hide(ActiveFalseFlowWater);
    }

    private void ActiveFalseFlowWater()
    {
        flowWater.SetActive(false);
    }

    private void ToggleIce(bool show)
    {
        TweenMask tm = ice.GetComponent<TweenMask>();
        if (show)
            tm.Show(null);
        else
            tm.Hide(ActiveFalseIce);
    }

    private void ActiveFalseIce()
    {
        ice.SetActive(false);
    }

    public void ShakeCamera()
    {
        TweenOrthoSize size = Camera.main.GetComponent<TweenOrthoSize>();
        size.ResetToBeginning();
        size.PlayForward();
    }

    /// <summary>
    /// Shows the ice overlay when refraction is on and the black mask otherwise; ToggleMaskFalse
    /// mirrors this.
    /// </summary>
    public void ToggleMaskTrue()
    {
        if (GameSettingUI.refractOn)
            ToggleIce(true);
        else
            ToggleBlackMask(true);
    }

    public void ToggleMaskFalse()
    {
        if (GameSettingUI.refractOn)
            ToggleIce(false);
        else
            ToggleBlackMask(false);
    }

    /// <summary>
    /// Each object is toggled only when its state differs, so no tween restarts needlessly; saving
    /// the choice ends the automatic detection on later starts.
    /// </summary>
    public void ToggleRefract(bool isOn)
    {
        if (isOn)
        {
            if (!flowWater.activeSelf)
                ToggleFlowWater(true);
            if (blackMask.activeSelf)
                ToggleBlackMask(false);
            if (!ice.activeSelf)
                ToggleIce(true);
            GameSettingUI.refractOn = true;
        }
        else
        {
            if (flowWater.activeSelf)
                ToggleFlowWater(false);
            if (!blackMask.activeSelf)
                ToggleBlackMask(true);
            if (ice.activeSelf)
                ToggleIce(false);
            GameSettingUI.refractOn = false;
        }
        PlayerPrefs.SetInt(refractEffectOnKey, isOn ? 1 : 0);
    }

    public void ShowWidgetPayWay(PayWay payway, float cost, Items item, PayEventDelegate payfunction, OnPayCanceled oncanceled)
    {
        widgetPayway.Show(payway, cost, item, payfunction, oncanceled);
    }
    /// <summary>
    /// Every CenterMessage variant returns early while a message is visible, so a new one never
    /// replaces the message on screen. This one has no buttons and no timer, enables the collider
    /// and hides on the first press.
    /// </summary>
    public void CenterMessageHideOnClick(string content)
    {
        if (containerCenterMessage.gameObject.activeSelf)
            return;

        containerCenterMessage.Show(TitleItem.None, content, null, null, null, null, 0, true, true);
    }

    /// <summary>
    /// Auto-hides after delay seconds, one by default, with the collider off.
    /// </summary>
    public void CenterMessage(string content, float delay = 1f)
    {
        if (containerCenterMessage.gameObject.activeSelf)
            return;

        containerCenterMessage.Show(TitleItem.None, content, null, null, null, null, delay, false);
    }

    public void CenterMessageWithMask(string content, float delay = 1f)
    {
        if (containerCenterMessage.gameObject.activeSelf)
            return;
        containerCenterMessage.Show(TitleItem.None, content, null, null, null, null, delay, true);
        // onHide runs once when the popup hides, so the mask is removed however the message
        // closes.
        containerCenterMessage.onHide += ToggleMaskFalse;
        ToggleMaskTrue();
    }

    public void CenterMessage(TitleItem titleitem, string content, float delay)
    {
        if (containerCenterMessage.gameObject.activeSelf)
            return;
        containerCenterMessage.Show(titleitem, content, null, null, null, null, delay, false);
    }

    /// <summary>
    /// Passes no delay, so the message has no auto-hide and waits for a button.
    /// </summary>
    public void CenterMessage(string content, string stringsure, string stringcancel, OnComplete eventsure, OnComplete eventcancel)
    {
        if (containerCenterMessage.gameObject.activeSelf)
            return;

        containerCenterMessage.Show(TitleItem.None, content, stringsure, stringcancel, eventsure, eventcancel, 0, true);
    }

    public void CenterMessageWithMask(string content, string stringsure, string stringcancel, OnComplete eventsure, OnComplete eventcancel)
    {
        if (containerCenterMessage.gameObject.activeSelf)
            return;

        containerCenterMessage.Show(TitleItem.None, content, stringsure, stringcancel, eventsure, eventcancel, 0, true);
        containerCenterMessage.onHide += ToggleMaskFalse;
        ToggleMaskTrue();
    }

    public void CenterMessageWithMask(TitleItem titleitem, string content, string stringsure, string stringcancel, OnComplete eventsure, OnComplete eventcancel)
    {
        if (containerCenterMessage.gameObject.activeSelf)
            return;

        containerCenterMessage.Show(titleitem, content, stringsure, stringcancel, eventsure, eventcancel, 0, true);
        containerCenterMessage.onHide += ToggleMaskFalse;
        ToggleMaskTrue();
    }

    /// <summary>
    /// Also removes the mask even when the message was shown without one.
    /// </summary>
    public void CenterMessageCancel()
    {
        if (!containerCenterMessage.gameObject.activeSelf)
            return;
        containerCenterMessage.Hide();
        ToggleMaskFalse();
    }

    public void ShowItemStore()
    {
        widgetStore.Show();
        widgetStore.widgetshop.SetIndex0();
    }

    public void ShowDemondStore()
    {
        widgetStore.Show();
        widgetStore.widgetshop.SetIndex1();
    }

    public void ShowDemondStore(OnWidgetClose onclose)
    {
        widgetStore.Show(onclose);
        widgetStore.widgetshop.SetIndex1();
    }

    public void ShowPackage()
    {
        widgetStore.Show();
        widgetStore.widgetshop.SetIndex2();
    }

    public void ShowHelper(ItemType item)
    {
        widgetHelper.Show(item);
    }

    public void ShowHelper(SkillType skill)
    {
        widgetHelper.Show(skill);
    }

    public void HideHelper()
    {
        widgetHelper.Hide();
    }

    public void ShowWidgetLevelStart(int level, EventSkillSelected onStart)
    {
        widgetLevelStart.Show(level, onStart);
    }

    /// <summary>
    /// Copies the effect template under the template's own parent, resets its local transform, and
    /// moves its shizizhan child to the given position, which is local to the copy.
    /// </summary>
    public void PlaySlashDownEffect(Vector3 position)
    {
        GameObject newEffect = Instantiate(slashDownEffect) as GameObject;
        newEffect.transform.parent = slashDownEffect.transform.parent;
        newEffect.transform.localPosition = Vector3.zero;
        newEffect.transform.localScale = Vector3.one;
        newEffect.transform.FindChild("shizizhan").localPosition = position;
        newEffect.SetActive(true);
    }

    public void ShowWidgetHandBook()
    {
        // The handbook is optional; nothing happens when it isn't assigned.
        if (widgetHandBook)
            widgetHandBook.Show();
    }
}
