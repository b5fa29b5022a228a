/// <summary>
/// One mail from the server: its id, title, text, the items it carries and whether it was read.
/// </summary>
public class Mail
{
    public int ID;
    public string Title;
    public string Content;
    public Items[] Items;
    public bool HasRead;

    public Mail()
    {
    }

    public Mail(int id, string title, string content, Items[] items)
    {
        ID = id;
        Title = title;
        Content = content;
        Items = items;
    }
}
