using UnityEngine;

/// <summary>
/// Shows the items just granted, one label each with its name and count.
/// </summary>
public class WidgetDropItems : WidgetWindowBase
{
    public static WidgetDropItems Instance;

    static readonly string[] itemNames = { "魔剂", "鱼钩", "鱼饵", "加时器" };

    public UILabel[] labels;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    public void Drop(params Items[] items)
    {
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].gameObject.SetActive(i < items.Length);
            if (i < items.Length)
                labels[i].text = itemNames[items[i].item] + "×" + items[i].count;
        }
        Show();
    }
}
