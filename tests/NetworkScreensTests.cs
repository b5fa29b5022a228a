/*
 * Drives the map's network screens through the whole running program. Each test instance starts
 * its own local Server on a free loopback port. Launch restarts the program on the data folder
 * against that server, or against a loopback port with no server for the offline case, so anything
 * checked after a second Launch was kept in PlayerPrefs. Say is the common path for screens that
 * answer with a center message: it waits for any earlier message to clear, runs the commands, then
 * waits for and returns the new text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>The map's network screens (player info, mail, gift code, activation code, feedback, version) against the server stand-in.</summary>
public class NetworkScreensTests : SceneTest
{
    /// <summary>
    /// Info ends with a slash so child names can be appended directly; Fail is the exact text the
    /// gift, activation and feedback screens must show when no server answers.
    /// </summary>
    const string Msg = "UI/Anchor/CenterMessage", Info = "UI/Anchor/PlayerInfo/", Fail = "连接服务器失败了，请稍后再试！";
    readonly Server server = new Server();
    readonly string url;

    public NetworkScreensTests()
    {
        // Start(0) lets the system pick a free port and returns it, so each test instance talks to
        // its own Server and parallel runs do not clash.
        url = "http://127.0.0.1:" + server.Start(0);
    }

    public override void Dispose()
    {
        base.Dispose();
        server.Stop();
    }

    /// <summary>A new start of the program on the data folder (prefs set first), on to the map; offline: no server answers.</summary>
    void Launch(Action prefs = null, bool online = true)
    {
        // Offline goes to port 9 on loopback, where the offline test expects nothing to answer, so
        // every network call takes its failure path.
        Launch(online ? url : "http://127.0.0.1:9", prefs, true);
    }

    /// <summary>Runs the commands once no message shows and returns the center message that answers them.</summary>
    static string Say(params string[] commands)
    {
        // Waiting for the old message to close first matters: otherwise a message still showing
        // from an earlier step would satisfy the wait below at once and its text would be read as
        // the answer.
        Assert.True(Engine.RunUntil(() => !Active(Msg), 5));
        Do(commands);
        Assert.True(Engine.RunUntil(() => Active(Msg), 10, true));
        return Text(Msg + "/Content");
    }

    static ContainerMail[] Rows()
    {
        return Engine.Find("UI/Anchor/Mail/List").GetComponentsInChildren<ContainerMail>().OrderBy(r => r.Index).ToArray();
    }

    static void Click(Component c, string child = null)
    {
        Engine.Send(child == null ? c.gameObject : c.transform.FindChild(child).gameObject, "OnClick");
        Engine.Run(0.5f);
    }

    [Fact]
    public void First_start_registers_and_shows_the_id_and_key_photo_and_name_are_kept()
    {
        Launch();
        Assert.True(Engine.RunUntil(() => Text(Info + "Id") == "ID：1", 10, true));
        Assert.Equal("身份码：" + PlayerPrefs.GetString(MyService.USER_PASSWORD), Text(Info + "Key"));
        Do("click UI/Top/Player", "click " + Info + "Photo", "click " + Info + "Photos/TouXiang_03",
            "type " + Info + "Name 小鱼", "click " + Info + "Rename");
        Assert.Equal(Vector3.zero, Engine.Find(Info + "Photos").transform.localScale);
        // The second launch reads everything back from the data folder, so the checks below prove
        // the photo, name and id were stored.
        Launch();
        Assert.Equal("TouXiang_03", Engine.Find("UI/Top/Player").GetComponent<UISprite>().spriteName);
        Assert.Equal("小鱼", Engine.Find(Info + "Name").GetComponent<UIInput>().value);
        Assert.Equal("ID：1", Text(Info + "Id"));
        NoErrors();
    }

    [Fact]
    public void Mails_merge_with_the_stored_ones_are_counted_folded_deleted_and_at_most_20_kept()
    {
        // The first start registers after its mail fetch; the next one gets the two mails of a new player.
        Launch();
        Assert.True(Engine.RunUntil(() => PlayerPrefs.GetString(MyService.USER_ID) != "", 10, true));
        Launch(() =>
        {
            Mails stored = Mails.Read();
            for (int i = 0; i < 20; i++)
                stored.Add(new Mail(100 + i, "旧邮件" + i, "", null) { HasRead = true });
            Mails.Save();
        });
        Assert.True(Engine.RunUntil(() => Text("UI/Bottom/Mail/Badge/Count") == "2", 10, true));
        Do("click UI/Bottom/Mail");
        ContainerMail[] rows = Rows();
        // Worked case: 20 stored plus 2 new make 22, and only 20 are kept, so the two lowest
        // stored ids, 100 and 101, drop out.
        Assert.Equal(20, rows.Length);
        Assert.Equal(new[] { 119, 118 }, rows.Take(2).Select(r => r.Mail.ID));
        // Rows run from the highest id down: 119 to 102 fill rows 0 to 17, then the server's mails
        // 2 and 1.
        Assert.Equal(new[] { 102, 2, 1 }, rows.Skip(17).Select(r => r.Mail.ID));
        Assert.EndsWith(",100,101", PlayerPrefs.GetString("DeletedMails"));
        Assert.False(Active("UI/Anchor/Mail/NoMail"));

        // Unfolded, a mail shows its text, pushes the rows below down and is read; folded, they come back.
        float y = rows[19].transform.localPosition.y;
        // Row 18 holds mail 2; unfolding it marks it read, taking the badge from 2 to 1, and moves
        // row 19 down by 120.
        Click(rows[18]);
        Assert.True(rows[18].IsFoldUp && rows[18].textWindow.gameObject.activeSelf);
        Assert.Equal("今天的礼物：鱼饵和加时器。", rows[18].labelText.text);
        Assert.Equal(y - 120, rows[19].transform.localPosition.y);
        Assert.Equal("1", Text("UI/Bottom/Mail/Badge/Count"));
        Click(rows[18]);
        Assert.False(rows[18].textWindow.gameObject.activeSelf);
        Assert.Equal(y, rows[19].transform.localPosition.y);

        // Deleting mail 2 leaves 19 rows; after the relaunch it stays gone and mail 1, still
        // unread, moves up to row 18.
        Click(rows[18], "Delete");
        Assert.Equal(19, Rows().Length);
        Launch();
        Do("click UI/Bottom/Mail");
        Assert.Equal(new[] { 119, 1 }, new[] { Rows()[0], Rows()[18] }.Select(r => r.Mail.ID));
        Assert.Equal(19, Rows().Length);
        Assert.Equal("1", Text("UI/Bottom/Mail/Badge/Count"));
        NoErrors();
    }

    [Fact]
    public void Gift_codes_are_checked_here_and_by_the_server_and_the_good_one_grants_its_items()
    {
        Launch();
        Do("click UI/Bottom/Gift");
        Func<string, string> use = code => Say("type UI/Anchor/Gift/Input " + code, "click UI/Anchor/Gift/Get");
        Assert.Equal("请输入礼品码再试！", use(""));
        Assert.Equal("礼品码错误，请重新输入！", use("GIFT0000"));
        Assert.Equal("该礼品码不存在，请重新输入！", use("GIFT0000ZZZZ0000"));
        Assert.Equal("该礼品码已被使用，请重新输入！", use("GIFT0000AAAA0003"));
        Assert.Contains("不能在", use("GIFT0000BBBB0001"));
        // The stock is copied before the good code so the grant can be checked as an increase of
        // 16 on each of the four props.
        int[] before = (int[])UiMqnger.data.propsNum.Clone();
        Assert.StartsWith("恭喜你成功打开", use("GIFT0000AAAA0001"));
        Engine.Run(0.5f);
        Assert.False(Active("UI/Anchor/Gift"));
        Assert.Equal(new[] { "魔剂×16", "鱼钩×16", "鱼饵×16", "加时器×16" }, Enumerable.Range(0, 4).Select(i => Text("UI/Anchor/DropItems/Panel/Item" + i)));
        foreach (PropsName p in new[] { PropsName.moping, PropsName.daoju_yugou, PropsName.daoju_yuer, PropsName.daoju_shijian })
            Assert.Equal(before[(int)p] + 16, UiMqnger.data.propsNum[(int)p]);
        NoErrors();
    }

    [Fact]
    public void Activation_code_empty_not_16_digits_or_refused_stores_nothing_and_the_window_shows_again()
    {
        Launch();
        const string window = "UI/Anchor/ClosedTest";
        Assert.True(Active(window));
        Func<string, string> activate = code => Say("type " + window + "/Input " + code, "click " + window + "/Active");
        Assert.Equal("请输入激活码先！", activate(""));
        // A 15-digit code and a 16-character code with a letter get the same refusal, while a
        // well-formed 16-digit code gets the not-found answer.
        Assert.Equal("激活码错误！", activate("123456781234567"));
        Assert.Equal("激活码错误！", activate("123456781234567a"));
        Assert.Equal("该激活码不存在，请重新输入！", activate("1234567812345678"));
        Assert.True(Active(window));
        // A refused code stores nothing: the pref stays 0 and a relaunch shows the window again.
        Assert.Equal(0, PlayerPrefs.GetInt(WidgetCloseTest.closedTestCodeKey));
        Launch();
        Assert.True(Active(window));
        NoErrors();
    }

    [Fact]
    public void Feedback_empty_or_short_is_refused_else_the_server_holds_it_with_the_players_name()
    {
        Launch();
        Assert.True(Engine.RunUntil(() => NetTime.NetReachable, 10, true));
        Do("click UI/Bottom/Mes");
        Func<string, string> send = text => Say("type UI/Anchor/Mes/Input " + text, "click UI/Anchor/Mes/Send");
        Assert.Contains("空白消息", send(""));
        Assert.Contains("不能少于", send("a b c d e"));
        Assert.Contains("成功", send("鱼儿真好玩啊"));
        Assert.True(Engine.RunUntil(() => server.Suggestions.Count == 1, 5, true));
        // The Server keeps each suggestion as the player id, a colon, then the player's name and
        // the text joined by a colon.
        Assert.Equal("1: 魔娱迷阵玩家:鱼儿真好玩啊", server.Suggestions[0]);
        Assert.False(Active("UI/Anchor/Mes"));
        NoErrors();
    }

    [Fact]
    public void A_newer_version_published_offers_the_update_page_and_the_same_one_says_nothing()
    {
        // The Server answers version checks from versions.txt beside the test binaries; its
        // content is kept to be written back.
        string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "versions.txt"), published = File.ReadAllText(file);
        try
        {
            foreach (string version in new[] { "1.0", "1.1" })
            {
                File.WriteAllText(file, "{\"android\": " + version + "}");
                Launch();
                Assert.Equal(version == "1.1", Active(Msg));
            }
        }
        finally
        {
            // Restored in finally so a failing assert cannot leave the changed file for later
            // tests.
            File.WriteAllText(file, published);
        }
        // The message still showing comes from the 1.1 launch; its Sure opens the download page
        // under the server URL, which the output records.
        Assert.Contains("新版本", Text(Msg + "/Content"));
        Do("click " + Msg + "/Sure");
        Assert.Contains("OpenURL: " + url + "/download", output);
        NoErrors();
    }

    [Fact]
    public void Each_screen_says_so_when_the_server_does_not_answer()
    {
        Launch(online: false);
        Assert.False(Active(Msg));
        Assert.Equal("尚未注册", Text(Info + "Id"));
        Assert.Equal("联网后自动注册", Text(Info + "Key"));
        Assert.False(Active("UI/Bottom/Mail/Badge"));
        Do("click UI/Bottom/Mail");
        Assert.True(Active("UI/Anchor/Mail/NoMail"));
        Do("click UI/Anchor/Mail/Close", "click UI/Bottom/Gift");
        Assert.Equal(Fail, Say("type UI/Anchor/Gift/Input GIFT0000AAAA0001", "click UI/Anchor/Gift/Get"));
        Assert.Equal(Fail, Say("type UI/Anchor/ClosedTest/Input 1234567812345678", "click UI/Anchor/ClosedTest/Active"));
        Assert.Equal(Fail, Say("click UI/Bottom/Mes"));
        Assert.False(Active("UI/Anchor/Mes"));
        NoErrors();
    }
}
