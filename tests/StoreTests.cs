/*
 * Plays through the store screens of the running program with no server: Launch restarts on the
 * same data folder against loopback port 9, so anything checked after a second Launch was stored.
 * Pay brings up a money product's pay way window, opening the store first unless it is already
 * open with isSure set, the state the store returns to once a pay way window closes.
 * Billing.AnswerPaid decides whether a money payment is granted, and the billing lines written to
 * output show what was charged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>The store, purchases with diamonds and with money, the pay way window, sign-in and the debug panels, through the real scenes.</summary>
public class StoreTests : SceneTest
{
    const string Store = "UI/Anchor/Store/", PayWayWindow = "UI/Anchor/PayWay", Message = "UI/Anchor/CenterMessage/Content";

    /// <summary>A new start of the program on the same data folder, on to the map.</summary>
    void Launch()
    {
        Launch("http://127.0.0.1:9", null, false);
    }

    /// <summary>The money product's pay way window, from the store's diamond or package tab.</summary>
    static void Pay(string tab, string product)
    {
        Engine.Run(2);
        if (!WidgetStore.Instance || !WidgetStore.Instance.isSure)
            Do("click UI/Bottom/Store");
        Do("click " + Store + "Tabs/" + tab);
        Do("click " + Store + "Shop/" + tab + "/" + product);
        Assert.True(Active(PayWayWindow));
        Assert.False(WidgetStore.Instance.isSure);
    }

    [Fact]
    public void Items_sell_for_diamonds_and_too_few_open_the_diamond_store()
    {
        Launch();
        UiMqnger.data.money = 12;
        Do("click UI/Bottom/Store");
        Assert.True(Active(Store + "Shop/Items"));
        Assert.False(Active(Store + "Shop/Diamonds"));
        Do("click " + Store + "Shop/Items/daoju_yuer");
        Assert.Equal(new[] { "x2", "10钻" }, new[] { "Num", "Price" }.Select(l => Text("UI/Anchor/Buy/" + l)));
        Do("click UI/Anchor/Buy/Buy");
        // Worked case: 12 diamonds less 10 for two bait leave 2, so the second buy is short and
        // switches the store to its diamond tab.
        Assert.Equal("2", Text("UI/Top/Diamonds/Count"));
        Do("click UI/Anchor/Buy/Buy");
        Assert.False(Active("UI/Anchor/Buy"));
        Assert.True(Active(Store + "Shop/Diamonds"));
        Assert.False(Active(Store + "Shop/Items"));
        Assert.Equal("钻石不足无法购买，请充值", Text(Message));

        Launch();
        // Both the diamonds left and the bait bought survive the restart.
        Assert.Equal(2, UiMqnger.data.money);
        Assert.Equal(2, UiMqnger.data.propsNum[(int)PropsName.daoju_yuer]);
        NoErrors();
    }

    [Fact]
    public void Money_purchases_are_refused_by_the_billing_stand_in_and_granted_when_it_answers_paid()
    {
        Launch();
        Pay("Diamonds", "Diamond30");
        Do("click " + PayWayWindow + "/Alipay");
        Assert.Contains("支付未成功", Text(Message));
        // Billing writes the product, its price and whether it was paid to the output.
        Assert.Contains(output, o => o == "Billing Alipay: Diamond30 for 3 yuan, unpaid");
        Assert.True(WidgetStore.Instance.isSure);
        Assert.Equal(0, UiMqnger.data.money);

        Billing.AnswerPaid = true;
        Pay("Diamonds", "Diamond30");
        Do("click " + PayWayWindow + "/Alipay");
        Assert.Equal("购买成功！", Text(Message));
        Assert.Equal("30", Text("UI/Top/Diamonds/Count"));
        Pay("Package", "Hook");
        Do("click " + PayWayWindow + "/Alipay");
        // The Hook package raises the hook stock to 5.
        Assert.Equal(5, UiMqnger.data.propsNum[(int)PropsName.daoju_yugou]);

        // Kept, and the first charge offer is over.
        Launch();
        Assert.Equal(30, UiMqnger.data.money);
        Assert.Equal(5, UiMqnger.data.propsNum[(int)PropsName.daoju_yugou]);
        // After a paid purchase the first-charge button is gone on the next start.
        Assert.False(Active("UI/Bottom/FirstCharge"));
        NoErrors();
    }

    [Fact]
    public void Pay_way_window_offers_the_carrier_of_the_device_and_cancels()
    {
        Launch();
        foreach (PayWay way in new[] { PayWay.Telecom, PayWay.Unicom, PayWay.Mobile })
        {
            StaticData.PayWay = way;
            Pay("Diamonds", "Diamond10");
            // The first button always shows; of the carrier buttons only the one matching
            // StaticData.PayWay does.
            Assert.Equal(new[] { true, way == PayWay.Telecom, way == PayWay.Unicom, way == PayWay.Mobile },
                new[] { "Alipay", "Telecom", "Unicom", "Mobile" }.Select(b => Active(PayWayWindow + "/" + b)));
            Do("click " + PayWayWindow + "/Close");
            Assert.False(Active(PayWayWindow));
            Assert.True(WidgetStore.Instance.isSure);

            // Only China Mobile of the carriers has a billing channel.
            Pay("Diamonds", "Diamond10");
            Do("click " + PayWayWindow + "/" + way);
            Assert.Contains(way == PayWay.Mobile ? "支付未成功" : "暂不支持", Text(Message));
        }
        // Over all three rounds only the Mobile click reached billing, writing one line.
        Assert.Single(output, o => o.StartsWith("Billing"));
        Assert.Equal(0, UiMqnger.data.money);
        NoErrors();
    }

    [Fact]
    public void Store_on_close_call_waits_while_paying_and_runs_when_the_player_closes_it()
    {
        // No hearts and no diamonds: the level start sends the player to the store, and asks again when it closes.
        Launch();
        // Hearts are set to 0 and take effect on the next launch.
        PlayerPrefs.SetInt("RedHeatCount", 0);
        Launch();
        Engine.Send(Engine.Find("Map/Bubbles").GetComponentsInChildren<LevelBubble>(true).First(b => b.Level == 0).gameObject, "OnClick");
        Engine.Run(0.5f);
        Do("click UI/Anchor/LevelStart/Start");
        // Sure on the message opens the store.
        Do("click UI/Anchor/CenterMessage/Sure");
        Billing.AnswerPaid = true;
        Pay("Diamonds", "Diamond30");
        Assert.False(Active("UI/Anchor/LevelStart"));
        Do("click " + PayWayWindow + "/Alipay");
        Assert.True(WidgetStore.Instance.isSure);
        // The level start stays hidden through the payment and comes back only when the store is
        // closed.
        Assert.False(Active("UI/Anchor/LevelStart"));
        Do("click " + Store + "Close");
        Assert.True(Active("UI/Anchor/LevelStart"));
        Engine.Run(2);
        Do("click UI/Anchor/LevelStart/Start");
        // With 30 diamonds now held, the level start offers a purchase for 5 diamonds.
        Assert.Contains("5个钻石买颗", Text(Message));
        NoErrors();
    }

    [Fact]
    public void Sign_in_hides_the_buttons_and_they_stay_hidden_on_the_next_start()
    {
        foreach (string button in new[] { "QQ", "WX" })
        {
            // A new data folder per button, so each sign-in starts with both buttons showing.
            dir = Harness.NewDataFolder();
            Launch();
            Assert.True(Active("UI/Login/QQ") && Active("UI/Login/WX"));
            Do("click UI/Login/" + button);
            Assert.False(Active("UI/Login/QQ") || Active("UI/Login/WX"));
            Launch();
            Assert.False(Active("UI/Login/QQ") || Active("UI/Login/WX"));
        }
        NoErrors();
    }

    [Fact]
    public void Debug_scene_keeps_its_panels_over_the_map_and_they_answer_their_buttons()
    {
        Launch();
        output.Clear();
        Do("scene debug");
        // The debug scene adds its panels without replacing the loaded main scene.
        Assert.Equal("main", Application.loadedLevelName);
        Assert.Contains("test MyDebug.Log", output);
        Assert.Single(output, o => o == "GameJoy on pre render | result = 0");
        Do("gui show device sim");
        Assert.Contains("payway: Alipay", output);
        Do("gui open payway");
        Assert.True(Active(PayWayWindow + "/Mobile"));
        Do("click " + PayWayWindow + "/Mobile");
        Assert.Contains("OnPayComplete: Mobile1", output);
        Do("gui buy testProduct by alipay");
        Assert.Contains("Billing Alipay: ProductForTest for 0.01 yuan, unpaid", output);

        // The log window: Close is there only while it is not minimised.
        Do("gui Min");
        Do("gui Close");
        Assert.NotNull(Engine.Find("Debug"));
        Do("gui Max");
        Do("gui Close");
        Assert.Null(Engine.Find("Debug"));
        NoErrors();
    }
}
