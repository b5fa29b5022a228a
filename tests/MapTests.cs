/*
 * Launches the game from its start scene onto the level map and drives it as a player would,
 * through Engine messages and Commands. It covers the level bubbles and start dialog, hearts and
 * their timer, the pause menu inside a level, music crossfades, map effects, settings kept across
 * launches, the handbook and the bottom buttons. Each Launch is a fresh program start on the same
 * data folder, so prefs and saves from one launch are what the next reads. Online tests start a
 * Server, pass its address and run paced; Dispose stops that server after the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>From launch to the level map and its level start dialog, hearts, settings and bottom buttons, through the real scenes.</summary>
public class MapTests : SceneTest
{
    /// <summary>
    /// Path of the level start dialog, used by most lookups.
    /// </summary>
    const string Start = "UI/Anchor/LevelStart";
    Server server;
    /// <summary>
    /// Address used while a test stays offline, replaced by the local Server's address once a test
    /// goes online.
    /// </summary>
    string url = "http://127.0.0.1:9";

    public override void Dispose()
    {
        base.Dispose();
        if (server != null)
            server.Stop();
    }

    /// <summary>A new start of the program on the same data folder (prefs set first), on to the map.</summary>
    void Launch(Action prefs = null, bool online = false)
    {
        // The server starts once per test and serves every later online launch. Start(0) returns
        // the port that is appended to the address, and online launches also run paced.
        if (online && server == null)
            url = "http://127.0.0.1:" + (server = new Server()).Start(0);
        Launch(url, prefs, online);
    }

    static LevelBubble Bubble(int level)
    {
        // Inactive bubbles are searched too. Level is zero-based, so Bubble(0) is the first level,
        // labelled 1, and First throws if no bubble has that level.
        return Engine.Find("Map/Bubbles").GetComponentsInChildren<LevelBubble>(true).First(b => b.Level == level);
    }

    static void Open(int level)
    {
        // OnClick goes straight to the bubble rather than through Commands, and half a second lets
        // the dialog open.
        Engine.Send(Bubble(level).gameObject, "OnClick");
        Engine.Run(0.5f);
    }

    static string[] BubbleLabels()
    {
        // A locked bubble hides its label and is reported as locked.
        return Enumerable.Range(0, 5).Select(i => Bubble(i).label.gameObject.activeSelf ? Bubble(i).label.text : "locked").ToArray();
    }

    [Fact]
    public void Launch_plays_the_logo_then_loads_the_map_under_the_loading_screen()
    {
        // This test restarts by hand instead of through Launch, so it can change the logo's first
        // frame before the start scene runs.
        Harness.Restart(dir, url);
        Engine.LoadScene("start");
        // The logo plays its frames 05 to 09.
        Engine.Find("UI Root/Logo").GetComponent<LogoAnimation>().indexFrom = 5;
        // After the first step the AudioManager exists and the level files are already copied.
        Engine.Step();
        Assert.NotNull(AudioManager.Instance);
        Assert.True(File.Exists(Path.Combine(dir, "LevelData_005.txt")));
        Engine.Run(0.2f);
        Assert.True(Active("UI Root/Logo"));
        // The loading window shows while start is still the loaded scene. Half a second later main
        // is loaded, the window is gone, and the AudioManager has survived the scene change.
        Assert.True(Engine.RunUntil(() => Active("AsyncLoading/Window"), 10));
        Assert.Equal("start", Application.loadedLevelName);
        Assert.Equal("加载中...", Text("AsyncLoading/Window/Label"));
        // The tip shown must be text from the copied LoadingTips file.
        Assert.Contains(Text("AsyncLoading/Window/Tip"), File.ReadAllText(Path.Combine(dir, "LoadingTips.txt")));
        Engine.Run(0.5f);
        Assert.Equal("main", Application.loadedLevelName);
        Assert.False(Active("AsyncLoading/Window"));
        Assert.NotNull(AudioManager.Instance);

        // Five levels: the first open, the others locked; the wave on the first.
        Engine.Run(1);
        // With no stars saved, only the first bubble is open, and the BubbleWave sits under it.
        Assert.Equal(new[] { "1", "locked", "locked", "locked", "locked" }, BubbleLabels());
        Assert.True(Bubble(1).locker.activeSelf);
        Assert.Equal(Bubble(0).transform, Engine.Find("Map/Bubbles").GetComponentInChildren<BubbleWave>().transform.parent);
        Assert.Equal(8, Engine.Find("Map/Flotages").transform.childCount);
        NoErrors();
    }

    [Fact]
    public void A_first_launch_updates_the_levels_once_the_network_time_answers_with_its_progress_on_the_loading_screen()
    {
        // Online from the first launch, the label reports update progress at 50% and 100%.
        // LevelInfo then carries Version 2, and level 1 shows 25 moves instead of the bundled 20.
        url = "http://127.0.0.1:" + (server = new Server()).Start(0);
        Harness.Restart(dir, url);
        List<string> labels = new List<string>();
        Engine.LoadScene("start");
        Assert.True(Engine.RunUntil(() =>
        {
            // The label is sampled once a frame until the map loads; frames without the window add
            // an empty entry.
            labels.Add(Active("AsyncLoading/Window") ? Text("AsyncLoading/Window/Label") : "");
            return Application.loadedLevelName == "main";
        }, 15, true));
        Assert.Contains("更新数据(50%)", labels);
        Assert.Contains("更新数据(100%)", labels);
        Assert.Contains("\"Version\":2", File.ReadAllText(Path.Combine(dir, "LevelInfo.txt")));
        Engine.Run(1, true);
        Open(0);
        Assert.Equal("步数：25", Text(Start + "/Mode"));
    }

    [Fact]
    public void Open_bubbles_show_the_level_start_dialog_and_locked_ones_do_nothing()
    {
        Launch();
        // Bubble 1 is the locked second level, so clicking it leaves the dialog closed.
        Open(1);
        Assert.False(Active(Start));
        Open(0);
        Assert.True(Active(Start));
        Assert.Equal("第1关", Text(Start + "/Title"));
        Assert.Equal("步数：20", Text(Start + "/Mode"));
        // The three score labels start at level 1's ScoreOneStar of 1000.
        Assert.Equal(new[] { "1000", "2000", "3000" }, Enumerable.Range(0, 3).Select(i => Text(Start + "/Score" + i)));
        Assert.Equal(2, Engine.Find(Start + "/Targets").transform.childCount);
        Assert.True(Active(Start + "/Skill0/Enable"));
        Assert.Equal("第3关解锁", Text(Start + "/Skill1/Unable/Unlock"));
        Do("click " + Start + "/Skill0/Enable");
        Assert.True(Active(Start + "/Skill0/Selected"));
        Do("click " + Start + "/Close");
        Assert.False(Active(Start));
        // Closing the dialog saves the selected skill under lastSelectedSkillKey, here 1 for
        // Skill0.
        Assert.Equal(1, PlayerPrefs.GetInt(WidgetLevelStart.lastSelectedSkillKey));

        // Stars played: their bubbles show them, the next level opens, the dialog lights its stars.
        // The camera moves up to the current level (as far as the top of the map).
        UiMqnger.data.pointstars.AddRange(new[] { 3, 1, 2, 1 });
        // pointstars holds the stars of each played level in order, so four entries open level 5.
        // The map scene is reloaded so it reads the saved data.
        UiMqnger.data.Save();
        Engine.LoadScene("main");
        Engine.Run(2);
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, BubbleLabels());
        // Each bubble has five star objects. Level 1 with 3 stars lights the first three, and
        // level 2 with 1 star lights the first.
        Assert.Equal(new[] { true, true, true, false, false }, Bubble(0).stars.Select(s => s.activeSelf));
        Assert.Equal(new[] { true, false, false, false, false }, Bubble(1).stars.Select(s => s.activeSelf));
        Assert.Equal(Bubble(4).transform, Engine.Find("Map/Bubbles").GetComponentInChildren<BubbleWave>().transform.parent);
        // The camera's y must lie within 10 of 900 - 960 + 256, which is 196.
        Assert.InRange(Engine.Find("Map/Camera").transform.localPosition.y, 900 - 960 + 256 - 10, 900 - 960 + 256 + 10);
        // The scene listing shows the bubble labelled 2, and clicking that path opens level 2's
        // dialog.
        Assert.Contains("Map/Bubbles/LevelBubble(Clone)[2]/Label: 2", Commands.Show());
        Do("click Map/Bubbles/LevelBubble(Clone)[2]");
        Assert.Equal("第2关", Text(Start + "/Title"));
        Assert.StartsWith("时间：", Text(Start + "/Mode"));
        // Level 2 has one star played, so one star sprite is lit and two are not.
        Assert.Equal(new[] { "xingxing_01", "xingxing_00", "xingxing_00" }, Enumerable.Range(0, 3).Select(i => Engine.Find(Start + "/Star" + i).GetComponent<UISprite>().spriteName));

        // A skill chosen in level 5 (three skills) is no choice in level 3 (two).
        Do("click " + Start + "/Close");
        // Level 5 has three skills, but level 3 (FrostArrow and FireArrow) has only two, so the
        // saved Skill2 choice shows unselected there.
        Open(4);
        Do("click " + Start + "/Skill2/Enable");
        Do("click " + Start + "/Close");
        Open(2);
        Assert.False(Active(Start + "/Skill2/Selected"));
        NoErrors();

        // Six levels: one bubble a level, though the map's pillars hold more nodes.
        File.WriteAllText(Path.Combine(dir, "LevelInfo.txt"), "{\"Version\":1,\"Count\":6}");
        // The edited LevelInfo is already in the data folder, so the new launch reads six levels.
        // The seed is set before launching so random draws repeat.
        Launch(() => UnityEngine.Random.seed = 1);
        Assert.Equal(6, Engine.Find("Map/Bubbles").GetComponentsInChildren<LevelBubble>(true).Length);
    }

    [Fact]
    public void Start_takes_a_heart_to_the_level_else_sells_one_for_5_diamonds_or_opens_the_store()
    {
        Launch();
        Open(0);
        Do("click " + Start + "/Skill0/Enable");
        Do("click " + Start + "/Start");
        // Start loads the level scene within two seconds, with FrostArrow active and curryPoint 0
        // for the first level.
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == LevelBubble.sceneName, 2));
        Assert.Equal((int)SkillType.FrostArrow, SkillSelect.ActivedSkill);
        Assert.Equal(0, CheckpointManger.curryPoint);

        // Both rounds start with no hearts. With 5 diamonds, the confirm buys a heart, spends all
        // 5 and enters the level. With 0, it opens the store on its diamonds page, and closing the
        // store returns to the dialog.
        foreach (int money in new[] { 5, 0 })
        {
            Launch(() => PlayerPrefs.SetInt("RedHeatCount", 0));
            UiMqnger.data.money = money;
            Open(0);
            Do("click " + Start + "/Skill0/Enable");
            Do("click " + Start + "/Start");
            Assert.True(Active("UI/Anchor/CenterMessage"));
            Assert.Contains(money == 5 ? "5个钻石买颗" : "要进入商城吗", Text("UI/Anchor/CenterMessage/Content"));
            Assert.True(Active("UI/Anchor/CenterMessage/Titles/RedHeart"));
            Do("click UI/Anchor/CenterMessage/Sure");
            Engine.Run(0.5f);
            if (money == 5)
            {
                Assert.Equal(LevelBubble.sceneName, Application.loadedLevelName);
                Assert.Equal(0, UiMqnger.data.money);
                Assert.Equal(1, RedHeart.Instance.Count);
                Engine.Run(1);
                // A second after the level loads, its HUD shows the FrostArrow prop for the chosen
                // skill.
                Assert.True(Active("UI Root/Props/FrostArrow"));
            }
            else
            {
                Assert.True(Active("UI/Anchor/Store/Shop/Diamonds"));
                Assert.False(Active("UI/Anchor/Store/Shop/Items"));
                Do("click UI/Anchor/Store/Close");
                Assert.True(Active(Start));
            }
        }
        NoErrors();
    }

    [Fact]
    public void Hearts_come_back_with_the_timer_and_with_the_network_time()
    {
        // Offline the timer goes on from the time left at the last quit.
        Launch(() =>
        {
            // Three hearts and 2 seconds left on the timer: the fourth heart arrives within ten
            // seconds.
            PlayerPrefs.SetInt("RedHeatCount", 3);
            PlayerPrefs.SetInt("LastTimeLeft", 2);
        });
        Assert.Equal("3", Text("UI/Top/Hearts/Count"));
        Assert.True(Engine.RunUntil(() => RedHeart.Instance.Count == 4, 10));
        Engine.Run(1.5f);
        // After 1.5 s more the label reads 29:5x, a new 30-minute count started from the fourth
        // heart.
        Assert.StartsWith("29:5", Text("UI/Top/Hearts/TimeLeft"));

        // The network time counts the hearts grown since the last one (30 minutes each).
        Launch(() =>
        {
            // Two hearts, with the last one grown 60.5 minutes ago: two 30-minute periods give
            // four hearts, and half a minute of the next period is gone, hence 29:.
            PlayerPrefs.SetInt("RedHeatCount", 2);
            PlayerPrefs.SetString("LastIncreaseTime", DateTime.Now.AddMinutes(-60.5).ToString());
        }, true);
        Assert.True(Engine.RunUntil(() => RedHeart.Instance.Count == 4, 10, true));
        Assert.StartsWith("29:", Text("UI/Top/Hearts/TimeLeft"));
        NoErrors();
    }

    [Fact]
    public void Return_and_restart_in_a_level_cost_a_heart_and_the_map_reopens_the_level()
    {
        Launch();
        Open(0);
        Do("click " + Start + "/Start");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == LevelBubble.sceneName, 2));
        // Restart runs first, then Return, each on the GameManager of the run it leaves.
        foreach (string button in new[] { "Restart", "Return" })
        {
            // The reference is taken before the click. A destroyed Unity object compares false, so
            // the wait ends when this instance is gone, even if a new one is loaded.
            GameObject level = Engine.Find("GameManager");
            Engine.Run(1);
            Engine.Click("UI Root/HUD/Pause");
            Engine.Run(0.5f);
            Engine.Click("UI Root/ContainerWidgets/WidgetSetup/Panel/" + button);
            Assert.True(Engine.RunUntil(() => !level, 2));
        }
        Engine.Run(1);
        Assert.Equal("main", Application.loadedLevelName);
        Assert.Equal(3, RedHeart.Instance.Count);
        // Back on the map, the start dialog reopens for the level just left.
        Assert.True(Active(Start));
        Assert.Equal("第1关", Text(Start + "/Title"));
        NoErrors();
    }

    [Fact]
    public void The_levels_music_crossfades_with_the_maps()
    {
        // Joins the sorted clip names of the playing AudioSources under the AudioManager, so a
        // crossfade shows both names.
        Func<string> playing = () => string.Join(",", AudioManager.Instance.GetComponentsInChildren<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).OrderBy(n => n).ToArray());
        Launch();
        Assert.Equal("MenuBackground", playing());
        Open(0);
        Do("click " + Start + "/Start");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == LevelBubble.sceneName, 2));
        // Right after the level loads both tracks play; 1.5 s later only the battle music is left.
        Assert.Equal("BattleBackground01,MenuBackground", playing());
        Engine.Run(1.5f);
        Assert.Equal("BattleBackground01", playing());
        Engine.Click("UI Root/HUD/Pause");
        Engine.Run(0.5f);
        Engine.Click("UI Root/ContainerWidgets/WidgetSetup/Panel/Return");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "main", 2));
        Engine.Run(1.5f);
        Assert.Equal("MenuBackground", playing());
        NoErrors();
    }

    [Fact]
    public void A_flash_light_has_a_size_a_love_heart_travels_and_fades_and_the_background_follows_the_camera_slower()
    {
        Launch();
        // A light lives for its crossing only, so wait for one (a new one comes every 2 to 5 seconds).
        Assert.True(Engine.RunUntil(() => Engine.Find("Map/Lights").GetComponentsInChildren<FlashLight>()
            .Select(f => f.GetComponent<UISprite>()).Any(s => s.width >= 200 && s.height >= 20 && s.height < 60), 6));
        List<Vector2> hearts = new List<Vector2>();
        // The predicate always returns false, so it samples for the full two seconds, storing y in
        // x and alpha in y.
        Engine.RunUntil(() =>
        {
            GameObject heart = Engine.Find("UI/Top/Hearts/LoveHeart(Clone)");
            hearts.Add(new Vector2(heart.transform.localPosition.y, heart.GetComponent<UISprite>().alpha));
            return false;
        }, 2);
        // Some sample must catch the heart in flight, between 0 and 60 up and partly faded.
        Assert.Contains(hearts, h => h.x > 0 && h.x < 60 && h.y > 0 && h.y < 1);
        Transform cam = Engine.Find("Map/Camera").transform, bg = Engine.Find("Map/Background").transform;
        Vector3 start = bg.localPosition;
        // Moving the camera 400 up must move the background within 0.1 s by at least 1 but less
        // than 400.
        cam.localPosition = new Vector3(0, 400);
        Engine.Run(0.1f);
        Assert.InRange(bg.localPosition.y - start.y, 1, 399);
        NoErrors();
    }

    [Fact]
    public void Music_sound_and_refraction_switches_are_kept_across_a_restart()
    {
        // The first launch asks the device: OpenGL ES 2.0 turns the refraction off, also where a
        // comma is the decimal separator.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The culture is restored even if the launch throws.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Launch();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.False(GameSettingUI.refractOn);
        Assert.False(Active("UI/FlowWater"));
        Do("click UI/Bottom/Setup");
        Assert.Equal("音乐：开", Text("UI/Anchor/Setup/Music/Label"));
        foreach (string s in new[] { "Music", "Sound", "Refract" })
            Do("click UI/Anchor/Setup/" + s);
        Assert.Equal(new[] { "音乐：关", "音效：关", "折射特效：开" }, new[] { "Music", "Sound", "Refract" }.Select(s => Text("UI/Anchor/Setup/" + s + "/Label")));
        Assert.True(Active("UI/FlowWater"));
        Assert.False(Active("UI/Ice") || Active("UI/BlackMask"));
        // Each launch reads the switches back. After one toggle, music and sound are 0 and
        // refraction is on; toggling again restores volume 1 and refraction off.
        Launch();
        Assert.Equal(0, AudioManager.Instance.MusicVolume);
        Assert.Equal(0, AudioManager.Instance.SoundVolume);
        Assert.True(GameSettingUI.refractOn);
        Assert.True(Active("UI/FlowWater"));
        Do("click UI/Bottom/Setup");
        foreach (string s in new[] { "Music", "Sound", "Refract" })
            Do("click UI/Anchor/Setup/" + s);
        Assert.False(Active("UI/FlowWater") || Active("UI/Ice") || Active("UI/BlackMask"));
        Launch();
        Assert.Equal(1, AudioManager.Instance.MusicVolume);
        Assert.Equal(1, AudioManager.Instance.SoundVolume);
        Assert.False(GameSettingUI.refractOn);

        // A device with OpenGL ES 3 runs 20 frames with the effect, then offers to turn it off when they are slow.
        dir = Harness.NewDataFolder();
        // A new data folder makes this a first launch again. At 0.1 s a frame, the 20 frames take
        // 2 s, after which the prompt appears; Dispose resets the step to 0.05.
        Engine.FixedDeltaTime = 0.1f;
        Launch(() => PlayerPrefs.SetFloat("OpenGLVersion", 3));
        Assert.True(Active("UI/FlowWater"));
        Assert.True(GameSettingUI.refractOn);
        Engine.Run(2);
        Assert.Contains("关闭折射特效", Text("UI/Anchor/CenterMessage/Content"));
        Do("click UI/Anchor/CenterMessage/Sure");
        Assert.False(GameSettingUI.refractOn);
        Assert.False(Active("UI/FlowWater"));
        NoErrors();
    }

    [Fact]
    public void Handbook_pages_keep_their_text_locked_until_enough_levels_are_played()
    {
        Launch();
        Do("click UI/Bottom/HandBook");
        const string book = "UI/Anchor/HandBook/";
        // The handbook opens on its first page with the left arrow hidden; two pages right is a
        // locked entry.
        Assert.Equal("条纹鱼", Text(book + "Name"));
        Assert.False(Active(book + "Left"));
        Do("click " + book + "Right");
        Do("click " + book + "Right");
        Assert.Equal("炸弹鱼", Text(book + "Name"));
        Assert.True(Active(book + "Locker"));
        Assert.False(Active(book + "Description"));
        // Two played levels unlock that page, and leaving it and coming back redraws it with its
        // description.
        UiMqnger.data.pointstars.AddRange(new[] { 1, 1 });
        Do("click " + book + "Left");
        Do("click " + book + "Right");
        Assert.False(Active(book + "Locker"));
        Assert.True(Active(book + "Description"));
        NoErrors();
    }

    [Fact]
    public void Bottom_buttons_show_the_share_badge_on_a_new_day_the_star_awards_and_the_first_charge()
    {
        // Whole days since NetTime.BaseDate. The badge is hidden when the last share was today and
        // shows when it was yesterday.
        int today = (int)(DateTime.Now - NetTime.BaseDate).TotalDays;
        foreach (int shared in new[] { today, today - 1 })
        {
            Launch(() => PlayerPrefs.SetInt("LastShareDate", shared), true);
            Assert.Equal(shared < today, Active("UI/Bottom/Share/Badge"));
        }

        // 7 stars reach the awards for 3 and 6: claimed, they add 10 diamonds and are kept.
        Assert.False(Active("UI/Bottom/StarAward/Badge"));
        UiMqnger.data.pointstars.AddRange(new[] { 3, 3, 1 });
        UiMqnger.data.Save();
        Engine.LoadScene("main");
        Engine.Run(1);
        // The badge counts the two awards reached.
        Assert.Equal("2", Text("UI/Bottom/StarAward/Badge/Count"));
        Do("click UI/Bottom/StarAward");
        Do("click UI/Anchor/StarAward/Claim");
        Assert.Equal(10, UiMqnger.data.money);
        Assert.False(Active("UI/Bottom/StarAward/Badge"));

        Assert.True(Active("UI/Bottom/FirstCharge"));
        // With the first recharge key set, the button hides, and the claimed awards stay claimed
        // in this launch.
        Launch(() => PlayerPrefs.SetInt(WidgetFirstRecharge.FirstRechargeKey, 1));
        Assert.False(Active("UI/Bottom/FirstCharge"));
        Assert.False(Active("UI/Bottom/StarAward/Badge"));
        NoErrors();
    }
}
