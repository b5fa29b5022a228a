/// <summary>
/// A number of one item, as gifts and mails grant them (0 魔剂, 1 鱼钩, 2 鱼饵, 3 加时器).
/// </summary>
public class Items
{
    public int item;
    public int count;

    public Items()
    {
    }

    public Items(int item, int count)
    {
        this.item = item;
        this.count = count;
    }
}
