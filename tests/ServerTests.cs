/*
 * Calls MyService and TableParams directly against a local Server that the constructor starts on a
 * free loopback port. Every instance gets a new data folder and restarts the program on it with
 * the server URL, so each test starts with no stored player. Call turns the callback-based
 * MyService methods into plain return values by running paced frames until the callback sets a
 * result. The last test points the program at a listener that never answers and then at a closed
 * port to reach the timeout and failure paths.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ClientUse;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>The game's network jobs against the server stand-in, started here on a free loopback port.</summary>
public class ServerTests : IDisposable
{
    readonly Server server = new Server();
    /// <summary>
    /// dir is a new folder per instance; url is set in the constructor once the port is known.
    /// </summary>
    readonly string dir = Harness.NewDataFolder(), url;

    public ServerTests()
    {
        Harness.Restart(dir, url = "http://127.0.0.1:" + server.Start(0));
    }

    public void Dispose()
    {
        server.Stop();
    }

    /// <summary>Starts a MyService call and runs frames until its callback answers.</summary>
    static object Call(Action<MyService.delegate_callBack> start, float maxSeconds = 10)
    {
        object result = null;
        start(o => result = o);
        // A callback answering null counts as no answer, so the assert fails after maxSeconds.
        Assert.True(Engine.RunUntil(() => result != null, maxSeconds, paced: true));
        return result;
    }

    [Fact]
    public void TableParams_round_trip_plain_and_encrypted()
    {
        TableParams t = new TableParams();
        t.Add("id", 7);
        t.Add("name", "鱼");
        t.Add("items", new Hashtable { { "2", 3 } });
        string plain = t.Encode2String_noEncypt(), secret = t.Encode2String_Encrypt();
        // The encrypted form does not contain the key name in clear text.
        Assert.DoesNotContain("name", secret);
        Assert.Equal(plain, TableParams.Decrypt(secret));
        foreach (TableParams back in new[] { TableParams.DecodeFromString_noEncypt(plain), TableParams.DecodeFromString_Encypt(secret) })
        {
            Assert.Equal(7, back["id"]);
            Assert.Equal("鱼", back["name"]);
            Assert.Equal(3, ((Hashtable)back["items"])["2"]);
        }
        // A raw JSON array encrypted here decodes to an ArrayList of Hashtables.
        ArrayList list = TableParams.DecodeFromString2ArrayList_Encypt(TableParams.Encrypt("[{\"a\":[1,2]},{\"b\":true}]"));
        Assert.Equal(2, ((ArrayList)((Hashtable)list[0])["a"]).Count);
        Assert.Equal(true, ((Hashtable)list[1])["b"]);
    }

    static ArrayList Mails(int id, string password, int limit = 5)
    {
        return TableParams.DecodeFromString2ArrayList_noEncypt((string)Call(cb => MyService.Instance.ReceiveMailAsyc(id, password, cb, limit)));
    }

    [Fact]
    public void Register_stores_the_player_who_then_receives_and_uses_mails()
    {
        int id = (int)Call(cb => MyService.Instance.RegisterAsyc_auto(cb));
        Assert.True(id > 0);
        Assert.Equal(id.ToString(), PlayerPrefs.GetString(MyService.USER_ID));
        string password = PlayerPrefs.GetString(MyService.USER_PASSWORD);
        Assert.NotEqual("", password);

        ArrayList mails = Mails(id, password);
        // A new player has two mails; a limit of 1 returns one.
        Assert.Equal(2, mails.Count);
        Assert.Single(Mails(id, password, 1));
        Hashtable mail = (Hashtable)mails[0];
        Assert.NotEmpty(mail["title"].ToString());
        foreach (DictionaryEntry item in (Hashtable)mail["items"])
            Assert.True(int.Parse(item.Key.ToString()) >= 0 && int.Parse(item.Value.ToString()) > 0);
        MyService.Instance.HasUsedMailsAsyc(10f, (int)mail["id"]);
        // No callback here, so one paced second is run for the request to finish.
        Engine.Run(1f, paced: true);
        mails = Mails(id, password);
        // The used mail is no longer sent; the one left is the other.
        Assert.Single(mails);
        Assert.NotEqual(mail["id"], ((Hashtable)mails[0])["id"]);
        // A wrong password answers an empty string, not null, so Call still returns.
        Assert.Equal("", Call(cb => MyService.Instance.ReceiveMailAsyc(id, "wrong", cb)));

        Assert.True((int)Call(cb => MyService.Instance.RegisterAsyc("taken", "1", cb)) > id);
        // A second registration under the same name answers -1; the first gets an id above the
        // auto one.
        Assert.Equal(-1, Call(cb => MyService.Instance.RegisterAsyc("taken", "2", cb)));
    }

    [Fact]
    public void Suggestion_registers_first_without_a_stored_id_then_uses_the_stored_one()
    {
        // With no stored id the first suggestion registers, so both land under id 1, and both
        // answer 0.
        Assert.Equal(0, Call(cb => MyService.Instance.SubmitSuggestionAsyc("first one", cb)));
        Assert.NotEqual("", PlayerPrefs.GetString(MyService.USER_ID));
        Assert.Equal(0, Call(cb => MyService.Instance.SubmitSuggestionAsyc("second one", cb)));
        Assert.Equal(new[] { "1: first one", "1: second one" }, server.Suggestions);
        PlayerPrefs.SetString(MyService.USER_PASSWORD, "0");
        // A stored password the server does not accept makes the answer 1.
        Assert.Equal(1, Call(cb => MyService.Instance.SubmitSuggestionAsyc("third", cb)));
    }

    [Fact]
    public void Gift_codes_unknown_good_used_other_game_and_activation_refused()
    {
        Func<string, string, object> use = (code, game) => Call(cb => MyService.Instance.UseGiftCodeAsyc(cb, code, false, game));
        // Answers in turn: 2 for a code the server doesn't know, 0 for a first use, 1 for the same
        // code again, 3 for the code refused for this game.
        Assert.Equal(2, use("GIFT0000ZZZZ0000", "YOUR_GIFT_APP_ID"));
        // With the true flag the code answers 0 but is not used up, since the next plain use still
        // answers 0.
        Assert.Equal(0, Call(cb => MyService.Instance.UseGiftCodeAsyc(cb, "GIFT0000AAAA0001", true, "YOUR_GIFT_APP_ID")));
        Assert.Equal(0, use("GIFT0000AAAA0001", "YOUR_GIFT_APP_ID"));
        Assert.Equal(1, use("GIFT0000AAAA0001", "YOUR_GIFT_APP_ID"));
        Assert.Equal(3, use("GIFT0000BBBB0001", "YOUR_GIFT_APP_ID"));
        Assert.Equal(2, use("1234567812345678", "moyoomizhen"));
    }

    [Fact]
    public void Version_check_answers_the_version_published_for_the_asked_platform()
    {
        string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "versions.txt"), published = File.ReadAllText(file);
        try
        {
            File.WriteAllText(file, "{\"android\": 1.5, \"ios\": 1.2}");
            string answer = (string)Call(cb => MyService.Instance.CheckVersionAsyc("android", cb));
            Assert.Equal(1.5f, Convert.ToSingle(TableParams.DecodeFromString_noEncypt(answer)["versionNum"]));
            // A platform missing from the file answers an empty string.
            Assert.Equal("", Call(cb => MyService.Instance.CheckVersionAsyc("wp8", cb)));
        }
        finally
        {
            File.WriteAllText(file, published);
        }
    }

    [Fact]
    public void Start_scene_registers_the_channel_gets_the_time_and_updates_the_levels()
    {
        // A changed file that fails to download keeps the copied one and the old version, and the
        // next start fetches the update again.
        string away = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "levels", "LevelData_002.txt"), level2 = Path.Combine(dir, "LevelData_002.txt");
        // Level 2's file is moved away on the server's side, so its download fails.
        File.Move(away, away + ".away");
        try
        {
            Engine.LoadScene("start");
            Engine.Step();
            string copied = File.ReadAllText(level2);
            // Level 1 still updates; field 5 of its '&'-separated data becomes 25.
            Assert.True(Engine.RunUntil(() => File.ReadAllText(Path.Combine(dir, "LevelData_001.txt")).Split('&')[5] == "25", 10, paced: true));
            Engine.Run(1, true);
            Assert.Equal(copied, File.ReadAllText(level2));
            // The failed file keeps the copied content and LevelInfo stays at version 1.
            Assert.Contains("\"Version\":1", File.ReadAllText(Path.Combine(dir, "LevelInfo.txt")));
        }
        finally
        {
            File.Move(away + ".away", away);
        }

        Harness.Restart(dir, url);
        Engine.LoadScene("start");
        Engine.Step();
        // Right after start the version is still 1, and the copied levels up to 5 are present.
        Assert.Contains("\"Version\":1", File.ReadAllText(Path.Combine(dir, "LevelInfo.txt")));
        Assert.True(File.Exists(Path.Combine(dir, "LevelData_005.txt")));
        Assert.True(Engine.RunUntil(() => NetTime.NetReachable && PlayerPrefs.GetInt("HasRegedChannel") == 1, 10, paced: true));
        // The network time is within a minute of the local clock.
        Assert.True((DateTime.Now - NetTime.LatestTime).TotalMinutes < 1);
        Assert.Single(server.Channels);

        // The level update runs once the network time has answered.
        Assert.True(Engine.RunUntil(() => File.ReadAllText(Path.Combine(dir, "LevelInfo.txt")).Contains("\"Version\":2"), 10, paced: true));
        // With the file back, the update completes: version 2, level 2's field 5 at 90, and 5
        // levels counted.
        Assert.Equal("25", File.ReadAllText(Path.Combine(dir, "LevelData_001.txt")).Split('&')[5]);
        Assert.Equal("90", File.ReadAllText(Path.Combine(dir, "LevelData_002.txt")).Split('&')[5]);
        Assert.Equal(5, LevelDataDownloader.levelCount);
    }

    [Fact]
    public void No_answer_times_out_and_no_server_fails_the_time()
    {
        // A listener that never answers, then (stopped) a port where nothing listens.
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        string silentUrl = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port;
        try
        {
            Harness.Restart(dir, silentUrl);
            // With 1f passed last, the unanswered call answers 999 well within the 5 seconds
            // allowed.
            Assert.Equal(999, Call(cb => MyService.Instance.UseGiftCodeAsyc(cb, "GIFT0000AAAA0001", false, "YOUR_GIFT_APP_ID", 1f), 5));
        }
        finally
        {
            // Once stopped, nothing listens on that port, so GetTime below fails rather than
            // hangs.
            silent.Stop();
        }

        Harness.Restart(dir, silentUrl);
        Engine.LoadScene("start");
        Engine.Step();
        bool failed = false, succeeded = false;
        NetTime.Instance.GetTime(t => succeeded = true, () => failed = true);
        Assert.True(Engine.RunUntil(() => failed, 5, paced: true));
        Assert.False(succeeded || NetTime.NetReachable);
    }
}
