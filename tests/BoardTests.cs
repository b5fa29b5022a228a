// Playing a level on the board scene ("mianPiont"): swaps, matches, specials, the special
// fish, goals, and the ends of a level.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// Each test calls Play first, which writes its own level file into a new data folder and restarts
/// the harness on that folder.
/// </summary>
public class BoardTests
{
    /// <summary>
    /// The data folder of the last Play is kept so that a test can restart the harness on it and
    /// read back what the level saved.
    /// </summary>
    static string dir;

    /// <summary>
    /// Colour 0 is stored as 5, so the (x + 2y) % 5 pattern yields colours 1 to 5. LayoutGrid takes
    /// its arguments in the order panel, piece, colour, life.
    /// </summary>
    static void Fish(LayoutGrid[,] g, int x, int y, int color, int piece = 0, int panel = 0, int life = 0)
    {
        g[x, y] = new LayoutGrid(panel, piece, color == 0 ? 5 : color, life);
    }

    /// <summary>
    /// Plays level 1 written as a fixed 8x8 board of 5 colours, colour (x + 2y) % 5 (no line and no
    /// move), the cells in `greens` ("x,y x,y") green (1), then `edit`.
    /// </summary>
    static GameManager Play(string greens, GameMode mode = GameMode.Moves, int limit = 10, string goals = "128#99", Action<LayoutGrid[,]> edit = null, int money = 0, PieceLimit extra = null)
    {
        // Only these two resource files are copied in next to the level file that Harness.Restart
        // is later pointed at.
        dir = Harness.NewDataFolder();
        foreach (string file in new[] { "LevelData/ItemSkillLimits", "LoadingTips/LoadingTips" })
            File.Copy(Path.Combine(Game.SrcFolder, "AssetsTs/Resources/" + file + ".txt"), Path.Combine(dir, Path.GetFileName(file) + ".txt"));
        // Neighbours differ by 1 along a row and by 2 along a column (mod 5), so no three in a
        // line share a colour. For example, row 0 reads 5,1,2,3,4,5,1,2.
        LayoutGrid[,] g = new LayoutGrid[8, 8];
        for (int x = 0; x < 8; x++)
            for (int y = 0; y < 8; y++)
                Fish(g, x, y, (x + 2 * y) % 5);
        // With "0,0 1,0 3,0", row 0 becomes 1,1,2,1,... so swiping (3,0) left swaps it with (2,0)
        // and lines up three greens at x = 0 to 2.
        foreach (string cell in greens.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            Fish(g, int.Parse(cell.Split(',')[0]), int.Parse(cell.Split(',')[1]), 1);
        if (edit != null)
            edit(g);
        // There is one limit for each colour 0 to 4, plus a sixth slot for `extra` when one is
        // given.
        PieceLimit[] limits = new PieceLimit[extra == null ? 5 : 6];
        for (int i = 0; i < 5; i++)
            limits[i] = new PieceLimit((PieceType)i, 0, 64, new float[] { 1, 1, 1, 1, 1, 1, 1, 1 });
        if (extra != null)
            limits[5] = extra;
        LevelData level = new LevelData(1, new GuideInfo[0], new Layout(g, limits), mode, limit, 0, GameWinCondition.Parse("40@60@80@" + goals));
        // The level is number 1, hence the name LevelData_001.txt.
        File.WriteAllText(Path.Combine(dir, "LevelData_001.txt"), level.ToString());
        Harness.Restart(dir);
        UiMqnger.data.money = money;
        // The fixed seed is set after the restart, so every later UnityEngine.Random draw repeats
        // the same way from run to run.
        UnityEngine.Random.seed = 7;
        // The first scene's sound and loading screen stay across loads, as after a launch.
        Engine.LoadScene("start");
        Engine.LoadScene("mianPiont");
        Engine.Run(0.5f);
        return Auxfun.gm;
    }

    /// <summary>
    /// Runs 0.3 s of game time, then waits for checkedPossibleMove; Assert.True fails the test if
    /// the flag isn't set within RunUntil's limit of 10.
    /// </summary>
    static void Settle(GameManager gm)
    {
        Engine.Run(0.3f);
        Assert.True(Engine.RunUntil(() => gm.checkedPossibleMove, 10));
    }

    static string Text(string path)
    {
        return Engine.Find("UI Root/" + path).GetComponent<UILabel>().text;
    }

    static bool Shown(string window)
    {
        return Engine.Find("UI Root/ContainerWidgets/" + window + "/Panel").activeSelf;
    }

    static int Count<T>(GameManager gm)
    {
        // Cells that are not filled are skipped before their piece is read.
        return gm.board.Cast<Board>().Count(b => b.isFilled && b.piece.pd is T);
    }

    [Fact]
    public void ASwipeThatMatchesClearsScoresCountsAMoveAndRefillsAndOneThatDoesNotSwapsBack()
    {
        GameManager gm = Play("0,0 1,0 3,0", goals: "256#10");
        Assert.Equal("10", Text("Goals/Green"));
        // (5,5) is colour 5 and (6,5) is colour 1. After the swap, (5,5) holds 1 with 4 and 5
        // beside it in its row and 3 and 2 in its column, and (6,5) holds 5 next to 1, 2, 4 and 3.
        // Nothing matches, so both pieces must come back and no move is counted.
        GamePiece a = gm.board[5, 5].piece, b = gm.board[6, 5].piece;
        Commands.Execute("swipe 5 5 right");
        Settle(gm);
        Assert.Same(a, gm.board[5, 5].piece);
        Assert.Same(b, gm.board[6, 5].piece);
        Assert.Equal(0, gm.moves);

        // These are the three greens that the swipe below lines up. After the refill, none of
        // these piece objects may be left on the board.
        GamePiece[] row = { gm.board[0, 0].piece, gm.board[1, 0].piece, gm.board[3, 0].piece };
        Commands.Execute("swipe 3 0 left");
        Settle(gm);
        Assert.Equal(1, gm.moves);
        // The move limit is 10, so one move leaves 9 on the HUD.
        Assert.Equal("9", Text("HUD/Moves"));
        Assert.True(gm.score >= 60);
        // The label started at 10. The three greens bring it to 7, or lower if the refill makes
        // more green matches.
        Assert.True(int.Parse(Text("Goals/Green")) <= 7);
        foreach (Board c in gm.board)
        {
            Assert.True(c.isFilled);
            Assert.DoesNotContain(c.piece, row);
        }
    }

    [Fact]
    public void ABoardWithNoMoveIsShuffled()
    {
        GameManager gm = Play("");
        Settle(gm);
        int changed = 0;
        foreach (Board b in gm.board)
            changed += b.piece.slotNum == (b.arrayRef[0] + 2 * b.arrayRef[1]) % 5 ? 0 : 1;
        Assert.True(changed > 0);
    }

    [Theory]
    [InlineData("0,0 1,0 3,0 2,1", "2 1 down", typeof(HorizontalPiece))]
    [InlineData("0,0 1,0 3,0 2,1 2,2", "3 0 left", typeof(BombPiece))]
    [InlineData("0,0 1,0 3,0 4,0 2,1", "2 1 down", typeof(ColorPiece))]
    public void FourInALineAnLAndFiveLeaveTheirSpecial(string greens, string swipe, Type special)
    {
        // Case 1: "2 1 down" moves the green at (2,1) into the gap at (2,0), making four greens in
        // row 0. Case 2: with (2,2) green too, swiping (3,0) left gives three greens across row 0
        // and three down column 2, an L. Case 3: with (4,0) green as well, "2 1 down" makes five
        // in a row.
        GameManager gm = Play(greens);
        Commands.Execute("swipe " + swipe);
        Settle(gm);
        Assert.Contains(special, Array.ConvertAll(gm.board.Cast<Board>().ToArray(), b => b.piece.pd.GetType()));
    }

    [Fact]
    public void EachSpecialClearsItsRowColumnSquareOrColour()
    {
        GameManager gm = Play("0,0 1,0 3,0");
        for (int kind = 2; kind <= 5; kind++)
        {
            // The colour is read anew each round, because the previous round's blast and refill
            // have changed the board.
            int color = gm.board[4, 4].piece.slotNum;
            List<GamePiece> hit = new List<GamePiece>();
            foreach (Board b in gm.board)
            {
                int dx = Math.Abs(b.arrayRef[0] - 4), dy = Math.Abs(b.arrayRef[1] - 4);
                // Kind 2 expects row 4, kind 3 column 4, kind 4 the 3x3 square around (4,4), and
                // kind 5 every piece of (4,4)'s colour. The pieces are listed before the special
                // is made, so each one must be gone afterwards.
                if (kind == 2 ? dy == 0 : kind == 3 ? dx == 0 : kind == 4 ? dx <= 1 && dy <= 1 : b.piece.slotNum == color)
                    hit.Add(b.piece);
            }
            gm.board[4, 4].convertToSpecialNoDestroy(gm.pieceTypes[kind], color);
            // destroyInTime is started directly, so the special goes off without a swipe.
            gm.StartCoroutine(gm.destroyInTime(4, 4, 0, 0));
            Settle(gm);
            foreach (Board b in gm.board)
                Assert.DoesNotContain(b.piece, hit);
        }
    }

    [Fact]
    public void ABubbleFishChangesColourAfterAMoveAndBrothersGoTogether()
    {
        // Brothers at (1,0) green and (2,0): the swipe moves the right one away and matches the left one.
        GameManager gm = Play("0,0 3,0", goals: "524288#2", edit: g =>
        {
            Fish(g, 1, 0, 1, 8);
            Fish(g, 2, 0, 2, 8);
            Fish(g, 6, 6, 3, 7);
        });
        GamePiece bubble = gm.board[6, 6].piece;
        Assert.IsType<AutoChangeColorPiece>(bubble.pd);
        Assert.Equal(2, Count<BrotherPairPiece>(gm));
        Commands.Execute("swipe 3 0 left");
        Settle(gm);
        Assert.Same(bubble, gm.board[6, 6].piece);
        // The same object is still at (6,6) but with another colour, so the bubble changed colour
        // in place rather than being cleared and refilled.
        Assert.NotEqual(3, bubble.slotNum);
        // Only (1,0) is in the match, yet no brother is left, so its partner, moved to (3,0) by
        // the swipe, went with it.
        Assert.Equal(0, Count<BrotherPairPiece>(gm));
        Assert.Equal("√", Text("Goals/Brother"));
    }

    [Fact]
    public void FourBrothersInARowAreTwoPairs()
    {
        GameManager gm = Play("0,0 1,0 3,0", edit: g =>
        {
            // (x + 14) % 5 is the pattern's own colour for row 7 (3, 4, 5 and 1 once Fish turns 0
            // into 5), so only the piece kind changes and no line forms.
            for (int x = 4; x < 8; x++)
                Fish(g, x, 7, (x + 14) % 5, 8);
        });
        gm.StartCoroutine(gm.destroyInTime(7, 7, 0, 0));
        Settle(gm);
        // Two brothers are left after (7,7) is destroyed, so the four were paired as (4,7)-(5,7)
        // and (6,7)-(7,7), and only the second pair went.
        Assert.Equal(2, Count<BrotherPairPiece>(gm));
    }

    [Fact]
    public void ABombFishCountsDownAndEndsTheLevelThenDecliningTheReviveLoses()
    {
        // The fish at (6,6) has colour 3, piece 6 and life 1, so its label starts at 1, and the
        // single move below runs it out.
        GameManager gm = Play("0,0 1,0 3,0", goals: "16384#1", money: 5, edit: g => Fish(g, 6, 6, 3, 6, 0, 1));
        Assert.Equal("1", gm.board[6, 6].piece.PieceLabel.text);
        Commands.Execute("swipe 3 0 left");
        Engine.Run(4);
        Assert.True(CheckWin.Instance.isGameOver);
        Assert.Contains("炸弹爆炸", Text("ContainerWidgets/CenterMessage/Content"));
        // Cancel turns down the offer shown in CenterMessage, and the loss window and the lost
        // heart follow.
        Engine.Click("UI Root/ContainerWidgets/CenterMessage/Cancel");
        Engine.Run(3);
        Assert.True(Shown("WidgetLose"));
        Assert.Equal(4, RedHeart.Instance.Count);
    }

    [Fact]
    public void IceAndATreasureCountThenTheWinTurnsLeftoverMovesIntoSpecialsAndSavesTheStars()
    {
        // Column 7 lines up (7,0) in ice, (7,1) and (7,2); the treasure at (6,1) flows to the right-hand column.
        GameManager gm = Play("", limit: 5, goals: "4#1~16#1", edit: g =>
        {
            // (7,0) is colour 5 on panel 1 with life 1, which the assertion below expects to be a
            // LockedPanel. (6,1) is colour 5 with piece 1, the treasure.
            Fish(g, 7, 0, 0, 0, 1, 1);
            Fish(g, 7, 1, 0);
            Fish(g, 6, 1, 0, 1);
        });
        Assert.IsType<LockedPanel>(gm.board[7, 0].panel.pnd);
        // (6,2) has colour 5, since (6 + 4) % 5 = 0. Moving it to (7,2) gives three 5s down column
        // 7, starting at the ice.
        Commands.Execute("swipe 6 2 right");
        Engine.Run(1);
        Assert.IsType<BasicPanel>(gm.board[7, 0].panel.pnd);
        Assert.Equal(1, Auxfun.wc.treasures[0]);
        Assert.Equal("√", Text("Goals/Ice"));
        Assert.True(Engine.RunUntil(() => Shown("WidgetWin"), 40));
        // The limit of 5 minus the one move used leaves 4, and the win must have spent all of them
        // by the time the window shows.
        Assert.Equal(0, CheckWin.Instance.MovesRemain);
        int stars = Progress.Instance.pointStar;
        Assert.True(stars > 0);
        Assert.Equal(new string('★', stars) + new string('☆', 3 - stars), Text("ContainerWidgets/WidgetWin/Panel/Stars"));
        // Restarting on the same folder reloads the saved data, so the stars must have been
        // written out, as the only entry in pointstars.
        Harness.Restart(dir);
        Assert.Equal(new List<int> { stars }, UiMqnger.data.pointstars);
    }

    /// <summary>Every fish a bubble, and every new one too: the win finds no fish to turn into a special.</summary>
    [Theory]
    [InlineData(GameMode.Moves)]
    [InlineData(GameMode.Time)]
    public void AWinWithNoFishToConvertEndsWithTheMovesOrTimeLeft(GameMode mode)
    {
        Play("0,0 1,0 3,0", mode, 30, "32768#3", g =>
        {
            foreach (LayoutGrid c in g)
                c.PieceIndex = 7;
        }, extra: new PieceLimit(PieceType.Bubble, 64, 64, new float[] { 1, 1, 1, 1, 1, 1, 1, 1 }));
        Commands.Execute("swipe 3 0 left");
        Assert.True(Engine.RunUntil(() => Shown("WidgetWin"), 20));
        // With a limit of 30, at least one move or second must be left, since no fish could be
        // turned into a special to use them up.
        Assert.True(mode == GameMode.Moves ? CheckWin.Instance.MovesRemain > 0 : CheckWin.Instance.TimesRemain > 0);
    }

    [Theory]
    [InlineData(GameMode.Moves)]
    [InlineData(GameMode.Time)]
    public void RunningOutOfMovesOrTimeWithThePropsLockedTakesAHeartAndShowsTheLoss(GameMode mode)
    {
        // Moves mode gets 1 move, spent by the swipe. Time mode gets 2 seconds.
        Play("0,0 1,0 3,0", mode, mode == GameMode.Moves ? 1 : 2);
        if (mode == GameMode.Moves)
            Commands.Execute("swipe 3 0 left");
        else
        {
            Engine.Run(0.6f);
            // By this point 0.5 s has run in Play and 0.6 s here, and the HUD must read 1.
            Assert.Equal("1", Text("HUD/Time"));
        }
        Assert.True(Engine.RunUntil(() => Shown("WidgetLose"), 10));
        Assert.False(PropLock.Instance.isPropBaitIsActive || PropLock.Instance.isPropTimerIsActive);
        Assert.Equal(4, RedHeart.Instance.Count);
    }

    /// <summary>
    /// A won level's Map costs no heart, a lost one's only the heart the loss took; Replay with no
    /// heart left offers one for 5 diamonds as the pause menu's Restart does.
    /// </summary>
    [Theory]
    [InlineData("WidgetWin", "256#3", "Map", 5)]
    [InlineData("WidgetLose", "256#99", "Map", 4)]
    [InlineData("WidgetLose", "256#99", "Replay", 1)]
    public void LeavingAFinishedLevelCostsNoMoreHeartsAndReplayWithNoneLeftOffersOne(string window, string goals, string button, int hearts)
    {
        // There is one move. The three greens it clears meet a goal of 3 and win, but not a goal
        // of 99, so that level is lost.
        Play("0,0 1,0 3,0", limit: 1, goals: goals, money: 5);
        Commands.Execute("swipe 3 0 left");
        Assert.True(Engine.RunUntil(() => Shown(window), 20));
        // Every heart is spent first, so Replay has none to use and must offer to sell one.
        if (button == "Replay")
            while (RedHeart.Instance.Count > 0)
                RedHeart.Instance.Deduct();
        Engine.Click("UI Root/ContainerWidgets/" + window + "/Panel/" + button);
        if (button == "Replay")
        {
            Engine.Run(0.5f);
            Assert.Contains("5个钻石买颗", Text("ContainerWidgets/CenterMessage/Content"));
            Engine.Click("UI Root/ContainerWidgets/CenterMessage/Sure");
            Assert.True(Engine.RunUntil(() => !Shown(window), 3));
            // The 5 diamonds given through Play's money argument all go on the bought heart.
            Assert.Equal(0, UiMqnger.data.money);
        }
        else
            Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "main", 3));
        // The expected counts are 5 after leaving a won level, 4 after leaving a lost one, and 1
        // after Replay's purchase.
        Assert.Equal(hearts, RedHeart.Instance.Count);
    }
}
