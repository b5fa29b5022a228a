// The props and skills used on the board, their stock and locks, and the revive offer
// after a lost level (a prop, 5 diamonds, or the diamond store).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

public class PropsTests : SceneTest
{
    const string Center = "UI Root/ContainerWidgets/CenterMessage";

    /// <summary>
    /// Plays `level` on a fixed 8x8 board of 5 colours, colour (x + 2y) % 5, with one move (greens at
    /// 0,0 1,0 3,0: swipe 3 0 left); `stock` is bait, hook, timer, magic; `skill` the chosen one.
    /// </summary>
    GameManager Play(int level = 5, GameMode mode = GameMode.Moves, int limit = 10, string stock = "2,3,1,2", int skill = -1, int money = 0, bool bomb = false)
    {
        dir = Harness.NewDataFolder();
        File.Copy(Path.Combine(Game.SrcFolder, "AssetsTs/Resources/LevelData/ItemSkillLimits.txt"), Path.Combine(dir, "ItemSkillLimits.txt"));
        LayoutGrid[,] g = new LayoutGrid[8, 8];
        for (int x = 0; x < 8; x++)
            for (int y = 0; y < 8; y++)
            {
                // Cells 0,0 1,0 and 3,0 get colour 1; every other cell gets (x + 2y) % 5 with 0
                // turned into 5 below, e.g. 5,0 gives 0 and so 5, and 2,1 gives 4. Neighbours in a
                // row differ by 1 and in a column by 2, so no three match until the swipe moves
                // 3,0 onto 2,0.
                int c = x + 8 * y == 0 || x + 8 * y == 1 || x + 8 * y == 3 ? 1 : (x + 2 * y) % 5;
                g[x, y] = new LayoutGrid(0, 0, c == 0 ? 5 : c, 0);
            }
        if (bomb)
            g[6, 6] = new LayoutGrid(0, 6, 3, mode == GameMode.Moves ? 1 : 2);
        PieceLimit[] limits = Enumerable.Range(0, 5).Select(i => new PieceLimit((PieceType)i, 0, 64, new float[] { 1, 1, 1, 1, 1, 1, 1, 1 })).ToArray();
        LevelData data = new LevelData(level, new GuideInfo[0], new Layout(g, limits), mode, limit, 0, GameWinCondition.Parse("40@60@80@128#99"));
        // Level 5 gives the file name LevelData_005.txt.
        File.WriteAllText(Path.Combine(dir, "LevelData_" + level.ToString("000") + ".txt"), data.ToString());
        Harness.Restart(dir);
        int[] n = Array.ConvertAll(stock.Split(','), int.Parse);
        // Only the first slots are overwritten, so the default "2,3,1,2" sets bait, hook, timer
        // and magic and leaves any later slots as they were.
        Array.Copy(n, UiMqnger.data.propsNum, n.Length);
        UiMqnger.data.money = money;
        CheckpointManger.curryPoint = level - 1;
        SkillSelect.ActivedSkill = skill;
        // A fixed seed keeps the refill pieces the same on every run.
        UnityEngine.Random.seed = 7;
        // The first scene's sound and loading screen stay across loads, as after a launch.
        Engine.LoadScene("start");
        Engine.LoadScene("mianPiont");
        Engine.Run(0.5f);
        return Auxfun.gm;
    }

    static new string Text(string path)
    {
        return Engine.Find("UI Root/" + path).GetComponent<UILabel>().text;
    }

    static new bool Active(string path)
    {
        return Engine.Find("UI Root/" + path).activeInHierarchy;
    }

    static void Settle(GameManager gm)
    {
        Engine.Run(0.3f);
        // checkedPossibleMove turning true is taken as the sign that falls and refills are done;
        // the assert fails the test if the board has not settled within 10 seconds.
        Assert.True(Engine.RunUntil(() => gm.checkedPossibleMove, 10));
    }

    /// <summary>The pieces of the cells that `hit` picks.</summary>
    static List<GamePiece> Pieces(GameManager gm, Func<int, int, bool> hit)
    {
        // arrayRef holds a cell's x and y; pieces are taken before an action so Gone can check
        // them by reference afterwards, since pieces dropped in later are other objects.
        return gm.board.Cast<Board>().Where(b => hit(b.arrayRef[0], b.arrayRef[1])).Select(b => b.piece).ToList();
    }

    static void Gone(GameManager gm, List<GamePiece> pieces)
    {
        Settle(gm);
        foreach (Board b in gm.board)
            Assert.DoesNotContain(b.piece, pieces);
    }

    [Fact]
    public void HookRemovesOneFishBaitAddsFiveMovesAndClockFifteenSecondsEachSpendingOneOfTheStock()
    {
        GameManager gm = Play();
        Assert.Equal(new[] { "3", "2", "2" }, new[] { "Hook", "Bait", "FrostArrow" }.Select(p => Text("Props/" + p + "/Num")));
        Assert.False(Active("Props/Timer") || Active("Props/FrostArrow"));
        Do("click UI Root/Props/Hook");
        Assert.True(Auxfun.pm.startUseProp);
        Assert.Equal("点击任意一条鱼将其消除！", Text("ContainerWidgets/Helper/item/Label"));
        List<GamePiece> one = Pieces(gm, (x, y) => x == 4 && y == 4);
        Do("tap 4 4");
        Gone(gm, one);
        Assert.False(Auxfun.pm.startUseProp);
        Assert.Equal("2", Text("Props/Hook/Num"));
        // Using a prop is not a move: the move count stays 0.
        Assert.Equal(0, gm.moves);

        Do("click UI Root/Props/Bait");
        Engine.Run(1);
        // Bait adds 5 to the limit of 10.
        Assert.Equal(15, CheckWin.Instance.MovesRemain);
        Assert.Equal("15", Text("HUD/Moves"));
        Assert.Equal("1", Text("Props/Bait/Num"));
        Harness.Restart(dir);
        // After the restart the stock is read back: hook 3 to 2 and bait 2 to 1, timer and magic
        // untouched.
        Assert.Equal(new[] { 1, 2, 1, 2, 0, 0 }, UiMqnger.data.propsNum);

        Play(mode: GameMode.Time, limit: 30);
        Assert.False(Active("Props/Bait"));
        Engine.Run(2);
        float before = CheckWin.Instance.TimesRemain;
        Engine.Click("UI Root/Props/Timer");
        // The 15 seconds are added at the click, before any frame runs; the HUD shows the whole
        // seconds after the next update.
        Assert.Equal(before + 15, CheckWin.Instance.TimesRemain);
        Engine.Run(0.6f);
        Assert.Equal(((int)CheckWin.Instance.TimesRemain).ToString(), Text("HUD/Time"));
        Assert.Equal("0", Text("Props/Timer/Num"));
        NoErrors();
    }

    [Fact]
    public void IceArrowClearsARowAndAColumnAndSmallFishOneColourEachForOneMagic()
    {
        GameManager gm = Play(skill: (int)SkillType.SlashDown);
        Assert.True(Active("Props/SlashDown"));
        Assert.False(Active("Props/FireArrow"));
        Do("click UI Root/Props/SlashDown");
        Assert.Equal("点击任意一条鱼来消除它所在的行和列上的所有鱼！", Text("ContainerWidgets/Helper/skill/Label"));
        // Row 4 and column 4 together, 15 cells.
        List<GamePiece> cross = Pieces(gm, (x, y) => x == 4 || y == 4);
        Do("tap 4 4");
        Assert.True(Active("ContainerWidgets/SlashDown(Clone)/shizizhan/Particles"));
        Gone(gm, cross);
        Assert.Null(Engine.Find("UI Root/ContainerWidgets/SlashDown(Clone)"));
        // The skill costs one magic: the stock of 2 falls to 1, as magical and the label show.
        Assert.Equal(1, Auxfun.pm.magical);
        Assert.Equal("1", Text("Props/SlashDown/Num"));

        gm = Play(skill: (int)SkillType.FireArrow);
        Do("click UI Root/Props/FireArrow");
        int color = gm.board[4, 4].piece.slotNum;
        List<GamePiece> same = Pieces(gm, (x, y) => gm.board[x, y].piece.slotNum == color);
        Do("tap 4 4");
        Engine.Run(1);
        Gone(gm, same);
        Assert.Equal(1, UiMqnger.data.propsNum[(int)PropsName.moping]);
        NoErrors();
    }

    [Fact]
    public void BigFishFiresOnEightLinkedCellsAndACellNotJoinedStartsTheChainAgain()
    {
        GameManager gm = Play(skill: (int)SkillType.FrostArrow);
        BigFish big = Engine.Find("UI Root/Props/FrostArrow").GetComponent<BigFish>();
        Do("click UI Root/Props/FrostArrow");
        Do("tap 0 7");
        // 5,5 does not join 0,7, so the chain starts again with only 5,5 and 0,7 loses its mark.
        Do("tap 5 5");
        Assert.Single(big.waiteTodel);
        Assert.True(gm.board[0, 7].piece.effect == null);
        // Each cell touches the one before it, giving 7 linked cells with 5,5.
        int[][] chain = { new[] { 5, 4 }, new[] { 5, 3 }, new[] { 5, 2 }, new[] { 4, 2 }, new[] { 3, 2 }, new[] { 3, 3 } };
        foreach (int[] c in chain)
            Do("tap " + c[0] + " " + c[1]);
        Assert.Equal(7, big.waiteTodel.Count);
        // No magic is spent while linking; magical still equals the stock of 2.
        Assert.Equal(2, Auxfun.pm.magical);
        List<GamePiece> eight = Pieces(gm, (x, y) => big.waiteTodel.Any(p => p[0] == x && p[1] == y) || x == 3 && y == 4);
        // The eighth linked cell fires the fish: it costs one magic, ends the prop use and clears
        // all eight cells.
        Do("tap 3 4");
        Assert.False(Auxfun.pm.startUseProp);
        Assert.Equal(1, Auxfun.pm.magical);
        Engine.Run(1);
        Gone(gm, eight);
        NoErrors();
    }

    [Fact]
    public void APropWithNoneLeftIsRefusedAndALockedOneShowsItsUnlockLevel()
    {
        Play(level: 1, stock: "0,0,0,0", skill: (int)SkillType.FrostArrow);
        Assert.True(Active("Props/BaitLocked"));
        Assert.False(Active("Props/Bait"));
        Do("click UI Root/Props/BaitLocked");
        // Level 1 shows the bait as locked with the level it unlocks at; hook and magic with a
        // stock of 0 are refused and no prop use starts.
        Assert.Equal("鱼饵将在第2关解锁！", Text("ContainerWidgets/CenterMessage/Content"));
        foreach (string prop in new[] { "Hook", "FrostArrow" })
        {
            Engine.Run(2);
            Do("click UI Root/Props/" + prop);
            Assert.False(Auxfun.pm.startUseProp);
            Assert.Contains("用完了", Text("ContainerWidgets/CenterMessage/Content"));
        }
        NoErrors();
    }

    /// <summary>
    /// Runs out of moves or time (or a bomb fish goes off), answers the offer with `answer` (Sure,
    /// Cancel, or Store: Sure, then the store closes with 5 diamonds bought, or none when
    /// `buy` is false) and sees the level go on with `add` more moves or seconds, or end.
    /// </summary>
    [Theory]
    [InlineData(GameMode.Moves, false, 1, 0, "Sure", "用个[dd5533]鱼饵", 5)]
    [InlineData(GameMode.Moves, false, 0, 5, "Sure", "5钻买个[dd5533]鱼饵", 5)]
    [InlineData(GameMode.Moves, false, 0, 0, "Store", "没有复活需要的道具鱼饵", 5)]
    [InlineData(GameMode.Time, false, 1, 0, "Sure", "用个[dd5533]加时器", 15)]
    [InlineData(GameMode.Time, false, 0, 5, "Sure", "5钻买个[dd5533]加时器", 15)]
    [InlineData(GameMode.Time, false, 0, 0, "Store", "没有复活需要的道具加时器", 15)]
    [InlineData(GameMode.Moves, true, 1, 5, "Sure", "炸弹爆炸，游戏结束，[dd5533]5钻[-]复活并增加3步", 3)]
    [InlineData(GameMode.Time, true, 1, 5, "Sure", "[dd5533]5钻[-]复活并增加9秒", 9)]
    [InlineData(GameMode.Moves, true, 0, 0, "Store", "需要5颗钻石复活", 3)]
    [InlineData(GameMode.Moves, false, 1, 5, "Cancel", "用个[dd5533]鱼饵", 0)]
    [InlineData(GameMode.Time, true, 0, 0, "Store", "需要5颗钻石复活", 0)]
    public void TheReviveOfferGivesMovesOrTimeForAPropDiamondsOrTheStoreAndDecliningLoses(GameMode mode, bool bomb, int props, int money, string answer, string offer, int add)
    {
        bool moves = mode == GameMode.Moves;
        // Moves mode gets 1 move, spent by the swipe, and time mode 3 seconds; with a bomb the
        // limit is 30 so the bomb ends the level first. props goes to the bait slot in moves mode
        // and to the timer, slot 2, in time mode.
        GameManager gm = Play(mode: mode, limit: bomb ? 30 : moves ? 1 : 3, stock: moves ? props + ",3,0,0" : "0,3," + props + ",0", money: money, bomb: bomb);
        if (moves)
            Do("swipe 3 0 left");
        Assert.True(Engine.RunUntil(() => Active("ContainerWidgets/CenterMessage"), 10));
        Assert.Contains(offer, Text("ContainerWidgets/CenterMessage/Content"));
        // With a bomb the out-of-moves or out-of-time line stays empty.
        Assert.Equal(bomb ? "" : moves ? "没步数了" : "没时间了", Text("Props/Message"));
        Func<float> left = () => moves ? CheckWin.Instance.MovesRemain : CheckWin.Instance.TimesRemain;
        float before = left();
        // Store answers with Sure too; those cases hold no prop and no diamonds, so Sure opens the
        // store.
        Engine.Click(Center + "/" + (answer == "Cancel" ? "Cancel" : "Sure"));
        if (answer == "Store")
        {
            Engine.Run(0.5f);
            Assert.True(Active("ContainerWidgets/Store/Shop/Diamonds"));
            Assert.False(Active("ContainerWidgets/Store/Shop/Items"));
            if (add > 0)
                Auxfun.uim.MeonyNum = 5;
            Engine.Click("UI Root/ContainerWidgets/Store/Close");
        }
        if (add == 0)
        {
            Assert.True(Engine.RunUntil(() => Active("ContainerWidgets/WidgetLose/Panel"), 5));
            // A lost level leaves 4 hearts.
            Assert.Equal(4, RedHeart.Instance.Count);
            NoErrors();
            return;
        }
        // before is what was left at the offer, and the revive adds exactly add to it: 5 moves for
        // a bait, 15 seconds for a timer, 3 moves or 9 seconds after a bomb.
        Assert.Equal(before + add, left());
        Assert.False(CheckWin.Instance.isGameOver || gm.gamePause);
        Assert.False(Active("Props/Message"));
        // Every revive ends with 0 diamonds: the 5 given are spent, or there were none because a
        // prop paid.
        Assert.Equal(0, UiMqnger.data.money);
        // A bomb revive is paid in diamonds only, so the prop stock stays as given; otherwise the
        // one prop is spent or none was held.
        Assert.Equal(bomb ? props : 0, UiMqnger.data.propsNum[(int)(moves ? PropsName.daoju_yuer : PropsName.daoju_shijian)]);
        Settle(gm);
        Assert.True(gm.board.Cast<Board>().All(b => b.isFilled));
        Engine.Run(1);
        Assert.False(Active("ContainerWidgets/WidgetLose/Panel"));
        NoErrors();
    }
}
