/*
 * Lets the player pick a payment channel for a purchase. Show activates the button matching the
 * given PayWay, stores cost, item and the pay and cancel callbacks, and opens the window, first
 * hiding WidgetStore if it is showing. A button press passes that button's PayWay with the stored
 * cost and item to the pay callback; cancel runs the cancel callback if set. Both paths end in
 * Hide, which clears the stored values.
 */
using UnityEngine;

public class WidgetPayWay : WidgetWindowBase
{
    [SerializeField]
    GameObject buttonTelecom;
    [SerializeField]
    GameObject buttonUnicom;
    [SerializeField]
    GameObject buttonMobile;

    PayEventDelegate payevent;
    OnPayCanceled cancelevent;
    float paycost = 0;
    Items payitem = null;

    public static WidgetPayWay Instance
    {
        private set;
        get;
    }

    protected override void Awake()
    {
        // Instance refers to whichever WidgetPayWay ran Awake most recently.
        Instance = this;
    }

    /// <summary>
    /// 从各渠道获取支付方式
    /// </summary>
    /// <param name="payway"></param>
    /// <param name="cost"></param>
    /// <param name="payfunction"></param>
    public void Show(PayWay payway, float cost, Items item, PayEventDelegate payfunction, OnPayCanceled oncancel)
    {
        switch (payway)
        {
            case PayWay.Telecom:
                buttonTelecom.SetActive(true);
                buttonUnicom.SetActive(false);
                buttonMobile.SetActive(false);
                break;
            case PayWay.Unicom:
                buttonTelecom.SetActive(false);
                buttonUnicom.SetActive(true);
                buttonMobile.SetActive(false);
                break;
            case PayWay.Mobile:
                buttonTelecom.SetActive(false);
                buttonUnicom.SetActive(false);
                buttonMobile.SetActive(true);
                break;
            // Any other PayWay leaves the buttons as the previous Show left them.
            default:
                break;
        }
        paycost = cost;
        payitem = item;
        payevent = payfunction;
        cancelevent = oncancel;
        Show();
    }

    public void OnSelectPayWay(GameObject button)
    {
        PayWaySelectButton pwsb = button.GetComponent<PayWaySelectButton>();
        PayWay way = pwsb.Payway;
        // The way comes from the pressed button's component; the callback runs before Hide because
        // Hide nulls it.
        payevent(way, paycost, payitem);
        Hide();
    }

    /// <summary>
    /// Parameterless Show used inside this class; it hides the base method of the same name.
    /// </summary>
    void Show()
    {
        //如果二级界面正在显示，将其隐藏
        if (WidgetStore.Instance != null && WidgetStore.Instance.isSure)
        {
            WidgetStore.Instance.Hide();
        }
        base.Show();
    }

    public void OnCancel()
    {
        if(cancelevent != null)
        {
            cancelevent();
        }
        Hide();
    }

    public override void Hide()
    {
        // Reset so a later selection cannot reuse a previous purchase's cost, item or callbacks.
        paycost = 0;
        payitem = null;
        payevent = null;
        cancelevent = null;
        base.Hide();
    }
}
