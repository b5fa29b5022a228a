// The main scene's network screens (player info, mail, gift code, activation code, feedback, version
// check) and their open buttons, as ContainerWidgets needs them.
using UnityEngine;

public static partial class Scenes
{
    static void BuildMainNetwork(ContainerWidgets cw, GameObject anchor, GameObject top, GameObject bottom)
    {
        WidgetPlayerInfo info = Window<WidgetPlayerInfo>("PlayerInfo", anchor);
        GameObject w = info.gameObject, photos = Obj("Photos", w);
        photos.transform.localScale = Vector3.zero;
        info.tweenPhotos = Pop(photos);
        info.buttonPlayerInfo = Button("Player", top, info, "Show").GetComponent<UIButton>();
        info.buttonPhoto = Button("Photo", w, info.tweenPhotos, "Toggle").GetComponent<UIButton>();
        info.inputBox = Obj("Name", w).AddComponent<UIInput>();
        info.labelId = Label("Id", w);
        info.labelKey = Label("Key", w);
        Set(cw, "widgetPlayerInfo", info);
        // ContainerWidgets' widgetMail is left unset while Mails is a skeleton: its Start would ask for the mails.
        info.widgetMail = Window<WidgetMail>("Mail", anchor);
        Button("Mail", bottom, info.widgetMail, "Show");
        // autoUpdate stays off while WidgetUpdate is a skeleton.
        Set(cw, "widgetUpdate", Window<WidgetUpdate>("Update", anchor));
        WidgetCloseTest closedTest = Window<WidgetCloseTest>("ClosedTest", anchor);
        Set(closedTest, "input", Obj("Input", closedTest.gameObject).AddComponent<UIInput>());
        Set(cw, "widgetClosedTest", closedTest);
        WidgetGift gift = Window<WidgetGift>("Gift", anchor);
        Obj("Input", gift.gameObject).AddComponent<UIInput>();
        Button("Gift", bottom, gift, "Show");
        WidgetMes mes = Window<WidgetMes>("Mes", anchor);
        mes.input = Obj("Input", mes.gameObject).AddComponent<UIInput>();
        Button("Mes", bottom, mes, "Show");
    }
}
