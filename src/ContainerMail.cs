using UnityEngine;

/// <summary>
/// One row of the mail list: the title, marked while unread, that unfolds ("fold up") the mail's
/// text window below it. A row stays 50 below the row above it (parent), plus that row's text
/// window while it is unfolded, so unfolding a row moves the rows after it down.
/// </summary>
public class ContainerMail : MonoBehaviour
{
    public UILabel labelTitle, labelText;
    public GameObject unread;
    public UIWidget textWindow;
    public Transform parent;
    public int Index;
    public bool IsFoldUp;

    Mail mail;

    public Mail Mail
    {
        get { return mail; }
        set
        {
            mail = value;
            labelTitle.text = value.Title;
            labelText.text = value.Content;
            unread.SetActive(!value.HasRead);
        }
    }

    void Update()
    {
        if (parent)
        {
            ContainerMail above = parent.GetComponent<ContainerMail>();
            transform.localPosition = parent.localPosition - new Vector3(0, 50 + (above.IsFoldUp ? above.textWindow.height : 0));
        }
    }

    public void FoldUpNow()
    {
        IsFoldUp = true;
        textWindow.gameObject.SetActive(true);
    }

    /// <summary>
    /// A click on the row: unfolds or folds its text; the first unfolding marks the mail read.
    /// </summary>
    public void Toggle()
    {
        if (IsFoldUp)
        {
            IsFoldUp = false;
            textWindow.gameObject.SetActive(false);
        }
        else
        {
            FoldUpNow();
            if (!mail.HasRead)
            {
                mail.HasRead = true;
                unread.SetActive(false);
                Mails.Save();
                WidgetMail.Instance.RecalMailCount();
            }
        }
        WidgetMail.Instance.FoldUp(Index, IsFoldUp);
        WidgetMail.Instance.ResetRect();
    }

    public void Delete()
    {
        WidgetMail.Instance.Delete(Index);
    }
}
