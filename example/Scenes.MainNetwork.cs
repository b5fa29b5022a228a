// The main scene's network screens (player info, mail, gift code, activation code, feedback, version
// check) and their open buttons, as ContainerWidgets needs them. The scene is the closed-test build:
// the activation window (no Close button) shows at start while no activation code is stored.
using System;
using UnityEngine;

public static partial class Scenes
{
    static void BuildMainNetwork(ContainerWidgets cw, GameObject anchor, GameObject top, GameObject bottom)
    {
        WidgetPlayerInfo info = Window<WidgetPlayerInfo>("PlayerInfo", anchor);
        GameObject w = info.gameObject, photos = Obj("Photos", w);
        // The photo grid starts at zero scale, the same scale the Pop tween starts from, so it
        // stays invisible until toggled.
        photos.transform.localScale = Vector3.zero;
        info.tweenPhotos = Pop(photos);
        // There is one button per PhotoNames name. Its sprite has the same name, and it passes
        // itself to OnSelect.
        foreach (string photo in Enum.GetNames(typeof(PhotoNames)))
        {
            GameObject b = Button(photo, photos, info, "OnSelect");
            b.GetComponent<UISprite>().spriteName = photo;
            Arg(b, b);
        }
        info.buttonPlayerInfo = Button("Player", top, info, "Show").GetComponent<UIButton>();
        info.buttonPhoto = Button("Photo", w, info.tweenPhotos, "Toggle").GetComponent<UIButton>();
        info.inputBox = Obj("Name", w).AddComponent<UIInput>();
        // Rename passes the name input's object to ChangePlayerName.
        Arg(Button("Rename", w, info, "ChangePlayerName"), info.inputBox.gameObject);
        info.labelId = Label("Id", w);
        info.labelKey = Label("Key", w);
        Set(cw, "widgetPlayerInfo", info);

        WidgetMail mail = info.widgetMail = Window<WidgetMail>("Mail", anchor);
        GameObject mailButton = Button("Mail", bottom, mail, "Show");
        mail.mailCount = Label("Count", Obj("Badge", mailButton, false));
        mail.noMail = Obj("NoMail", mail.gameObject);
        Label("Label", mail.noMail, "暂时没有邮件");
        GameObject list = Obj("List", mail.gameObject);
        mail.moveRect = list.AddComponent<UIWidget>();
        list.AddComponent<UIDragObject>();
        GameObject row = Obj("Row", list, false);
        ContainerMail cm = row.AddComponent<ContainerMail>();
        row.AddComponent<UISprite>();
        row.AddComponent<UIButton>().onClick.Add(new EventDelegate(cm, "Toggle"));
        cm.labelTitle = Label("Title", row);
        cm.unread = Obj("New", row);
        cm.unread.AddComponent<UISprite>();
        // textWindow and labelText are one label, which starts hidden and 120 high.
        cm.textWindow = cm.labelText = Label("Text", row);
        cm.textWindow.height = 120;
        cm.textWindow.gameObject.SetActive(false);
        Button("Delete", row, cm, "Delete");
        mail.containerMail = row.transform;
        Set(cw, "widgetMail", mail);

        WidgetUpdate update = Window<WidgetUpdate>("Update", anchor);
        Set(update, "updateUrl", Server + "/download");
        Set(Set(cw, "widgetUpdate", update), "autoUpdate", true);

        // This is built without Window(), so it has no Close button. Its own object carries the
        // pop tween.
        GameObject closed = Obj("ClosedTest", anchor, false);
        WidgetCloseTest closedTest = Set(closed.AddComponent<WidgetCloseTest>(), "tweenscale", Pop(closed));
        Label("Text", closed, "请输入封测激活码");
        Set(closedTest, "input", Obj("Input", closed).AddComponent<UIInput>());
        Button("Active", closed, closedTest, "ActiveGame");
        Set(Set(cw, "widgetClosedTest", closedTest), "isClosedTest", true);

        WidgetGift gift = Window<WidgetGift>("Gift", anchor);
        Obj("Input", gift.gameObject).AddComponent<UIInput>();
        Button("Get", gift.gameObject, gift, "GetGift");
        Button("Gift", bottom, gift, "Show");
        // The drop window's script stays awake (WidgetGift reaches it through Instance); its panel pops.
        GameObject drop = Obj("DropItems", anchor), panel = Obj("Panel", drop, false);
        WidgetDropItems dropItems = drop.AddComponent<WidgetDropItems>();
        dropItems.tweenscale = Pop(panel);
        // The drop window shows four item labels.
        dropItems.labels = new UILabel[4];
        for (int i = 0; i < 4; i++)
            dropItems.labels[i] = Label("Item" + i, panel);
        Button("Close", panel, dropItems, "Hide");

        WidgetMes mes = Window<WidgetMes>("Mes", anchor);
        mes.input = Obj("Input", mes.gameObject).AddComponent<UIInput>();
        Button("Send", mes.gameObject, mes, "SendSuggestion");
        Button("Mes", bottom, mes, "Show");
    }

    /// <summary>The button's click passes the object as the method's argument.</summary>
    static void Arg(GameObject button, GameObject arg)
    {
        // This replaces the parameters of the first click delegate, so the button must already
        // have one.
        button.GetComponent<UIButton>().onClick[0].parameters = new[] { new EventDelegate.Parameter(arg, null) };
    }
}
