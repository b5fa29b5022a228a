/// <summary>
/// The store window with its shop (items, diamonds and package tabs).
/// </summary>
public class WidgetStore : WidgetWindowBase
{
    public static WidgetStore Instance;

    public WidgetShop widgetshop;

    /// <summary>
    /// True while the pay way window hides the store: the on-close call waits until the player closes it.
    /// </summary>
    public bool covered;

    OnWidgetClose onClose;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    /// <summary>
    /// Shows the store; onClose runs once when it closes (the level start asks again).
    /// </summary>
    public void Show(OnWidgetClose onClose)
    {
        this.onClose = onClose;
        Show();
    }

    public override void Hide()
    {
        base.Hide();
        OnWidgetClose close = onClose;
        if (covered || close == null)
            return;
        onClose = null;
        close();
    }
}
