/*
 * Centered popup with an optional title, sure and cancel buttons, an auto-hide timer and optional
 * hide on press. Show fills the labels, keeps the callbacks and scales in; Hide scales out, runs
 * the one-shot onHide, and deactivates the object when the reverse tween finishes. The sure and
 * cancel handlers hide before calling their callback.
 */
using UnityEngine;

public class ContainerCenterMessage : MonoBehaviour {

    [SerializeField]
    private GameObject[] titleObjects;
    public UILabel labelContent;
    public UILabel labelSure;
    public UILabel labelCancel;
    public TweenScale tweenscale;
    public UIEventTrigger eventTrigger;
    public BoxCollider mcollider;
    private OnComplete onSure;
    private OnComplete onCancel;
    public OnComplete onHide;
    /// <summary>
    /// Seconds left before auto-hide; 0 means the popup stays until a button or press closes it.
    /// </summary>
    private float delaytime;

	void Update () 
    {
        if (delaytime > 0)
        {
            // The unscaled time counts the delay in real seconds whatever the game's time scale,
            // also while it is paused at zero.
            delaytime -= Time.unscaledDeltaTime;
            if (delaytime <= 0)
                Hide();
        }
	}

    public void Show(TitleItem title, string content, string stringSure, string stringCancel, OnComplete eventSure, OnComplete eventCancel, float delay, bool collideron, bool hideOnClick = false)
    {
        ContainerWidgets.CenterMessageShowing = true;
        // The static flag is set even when already visible, but a second message is otherwise
        // ignored, keeping the first one's texts and callbacks.
        if (gameObject.activeSelf)
            return;

        for (int i = 0; i < titleObjects.Length; ++i)
            titleObjects[i].SetActive(i == (int)title);
        labelContent.text = content;
        if (string.IsNullOrEmpty(stringSure))
            labelSure.transform.parent.gameObject.SetActive(false);
        else
        {
            labelSure.transform.parent.gameObject.SetActive(true);
            labelSure.text = stringSure;
            if(onSure != null)
                onSure = null;
            if(eventSure != null)
                onSure += eventSure;
        }
        if (string.IsNullOrEmpty(stringCancel))
            labelCancel.transform.parent.gameObject.SetActive(false);
        else
        {
            labelCancel.transform.parent.gameObject.SetActive(true);
            labelCancel.text = stringCancel;
            if(onCancel != null)
                onCancel = null;
            if(eventCancel != null)
                onCancel += eventCancel;
        }
        delaytime = delay;
        mcollider.enabled = collideron;
        if (hideOnClick)
            eventTrigger.onPress.Add(new EventDelegate(this, "Hide"));
        gameObject.SetActive(true);
        // Clears the OnHideComplete hook an earlier Hide left on the tween, so finishing this
        // opening tween doesn't deactivate the popup.
        tweenscale.onFinished.Clear();
        tweenscale.PlayForward();

        AudioManager.Instance.Play(GameClip.GameWindowInning);
    }
    public void Hide()
    {
        ContainerWidgets.CenterMessageShowing = false;
        // Removes every press handler, including the hide-on-press one Show may have added, so
        // they don't pile up across shows.
        eventTrigger.onPress.Clear();
        if (!gameObject.activeSelf)
            return;
        tweenscale.AddOnFinished(new EventDelegate(this, "OnHideComplete"));
        tweenscale.PlayReverse();
        if (delaytime != 0)
            delaytime = 0;
        if (onHide != null)
        {
            onHide();
            onHide = null;
        }
        AudioManager.Instance.Play(GameClip.GameWindowOuting);
    }
    public void OnSure()
    {
        Hide();
        if (onSure != null)
            onSure();
    }
    public void OnCancel()
    {
        Hide();
        if (onCancel != null)
            onCancel();
    }
    private void OnHideComplete()
    {
        gameObject.SetActive(false);
    }
}
