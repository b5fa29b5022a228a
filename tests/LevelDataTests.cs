/*
 * Checks the bundled level files and the game's parsers. LevelDataDownloader copies the files into
 * the data folder and reads the level count, and per-level item and skill unlocks follow from the
 * limits. LevelData, Layout, GuideInformations and ItemSkillLimits must round-trip through text,
 * the layout grid resize helpers must keep their cells, and each parser is tried on empty or short
 * input. Res reads files from the source tree, while StartDownloader runs the downloader on a
 * fresh data folder with reset statics.
 */
using System;
using System.IO;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>The level files and formats, read through the game's own parsers.</summary>
public class LevelDataTests
{
    /// <summary>
    /// Reads a resource from the source folder rather than the data folder, so the checks see the
    /// files as shipped.
    /// </summary>
    static string Res(string path) { return File.ReadAllText(Path.Combine(Game.SrcFolder, "AssetsTs", "Resources", path)); }

    /// <summary>
    /// Restart with no server argument takes the harness's default address. One Engine.Step runs
    /// the downloader's Start, which the tests expect to copy the files.
    /// </summary>
    static string StartDownloader()
    {
        string dir = Harness.NewDataFolder();
        Harness.Restart(dir);
        new GameObject("LevelDataDownloader").AddComponent<LevelDataDownloader>();
        Engine.Step();
        return dir;
    }

    [Fact]
    public void CopiedLevelsLoadWithUnlockedItemsAndSkills()
    {
        // Start (offline) copies the bundled files once, then reads the count from LevelInfo.
        string dir = StartDownloader();
        // Five level files ship, so the count read from LevelInfo is 5.
        Assert.Equal(5, LevelDataDownloader.levelCount);
        foreach (string f in new[] { "LevelInfo", "LevelData_005", "LoadingTips", "GuideInfos", "ItemSkillLimits" })
            Assert.True(File.Exists(Path.Combine(dir, f + ".txt")), f);
        // Trim drops surrounding whitespace before the split, so a trailing newline does not add
        // an empty sixth tip.
        Assert.Equal(5, DataRwer.ReadLoadingTips().Trim().Split('\n').Length);
        Assert.Equal(TitleItem.BombFish, GuideInformations.Read[3, GuideMoment.Start].guideType);

        // Limits: Hook 1, Bait 2, Timer 2, FrostArrow 1, FireArrow 3, SlashDown 5; Bait only in moves levels, Timer only in timed ones.
        LevelData l1 = LevelData.GetData(1);
        // Traced from the limits: level 1 is a moves level, so only Hook and FrostArrow (both at
        // 1) are open. Level 2 is timed, so Timer (2) joins Hook. In the moves level 5, Bait (2)
        // joins Hook while Timer stays out, and FrostArrow, FireArrow (3) and SlashDown (5) make
        // three skills.
        Assert.Equal(new[] { ItemType.Hook }, l1.AllowedItems);
        Assert.Equal(new[] { SkillType.FrostArrow }, l1.AllowedSkills);
        Assert.Equal(new[] { ItemType.Hook, ItemType.Timer }, LevelData.GetData(2).AllowedItems);
        LevelData l5 = LevelData.GetData(5);
        Assert.Equal(new[] { ItemType.Hook, ItemType.Bait }, l5.AllowedItems);
        Assert.Equal(3, l5.AllowedSkills.Length);
        Assert.Equal(5, LevelData.GetUnLockLevel(SkillType.SlashDown));
        Assert.Equal(2, LevelData.GetUnLockLevel(ItemType.Timer));

        // An explicit unlock opens it below its level; Timer still stays out of a moves level.
        LevelData.UnLockItem(ItemType.Bait);
        // Timer is unlocked only so the next check can show that the mode rule still keeps it out
        // of level 1, a moves level.
        LevelData.UnLockItem(ItemType.Timer);
        LevelData.UnLockSkill(SkillType.SlashDown);
        l1 = LevelData.GetData(1);
        Assert.Equal(new[] { ItemType.Hook, ItemType.Bait }, l1.AllowedItems);
        Assert.Equal(new[] { SkillType.FrostArrow, SkillType.SlashDown }, l1.AllowedSkills);

        // Once LevelInfo is in the persistent folder, a later start copies nothing over it.
        File.WriteAllText(Path.Combine(dir, "LevelData_001.txt"), "edited");
        // This is a second program start on the same folder. LevelInfo already exists there, so
        // the edited level file must survive, and DataRwer.Read(1) returns it as written.
        Harness.Restart(dir);
        new GameObject("LevelDataDownloader").AddComponent<LevelDataDownloader>();
        Engine.Step();
        Assert.Equal("edited", DataRwer.Read(1));
    }

    [Fact]
    public void LevelFilesRoundTripInTheGamesFormat()
    {
        // Convert.ToInt32 accepts whatever numeric or string value the parsed table holds for
        // Count.
        Assert.Equal(5, Convert.ToInt32(Res("LevelInfo.txt").hashtableFromJson()["Count"]));
        for (int i = 1; i <= 5; i++)
        {
            // The name pads with two zeros, which holds for single-digit levels such as these
            // five.
            string text = Res("LevelData/LevelData_00" + i + ".txt");
            // ToString must reproduce each file exactly, character for character.
            Assert.Equal(text, LevelData.Parse(text).ToString());
        }
        LevelData l1 = LevelData.Parse(Res("LevelData/LevelData_001.txt"));
        Assert.Equal(GameMode.Moves, l1.GameMode);
        Assert.Equal(20, l1.MovesOrTimeLimit);
        Assert.Equal(15, l1[WinRequirement.FishBlue]);
        Assert.Equal(0, l1[WinRequirement.Bomb]);
        Assert.Equal(1000, l1.WinCondition.ScoreOneStar);
        // The first guide hint sits at 3,3, and the second hint points Up.
        Assert.Equal(new[] { 3, 3 }, new[] { l1.CoordsGuide[0].X, l1.CoordsGuide[0].Y });
        Assert.Equal(GuideDirection.Up, l1.CoordsGuide[1].Direction);
        // The PieceType indexer gives null for a colour with no limit in the file. Blue has a
        // limit with MaxCount 64 and a zero at entry 8.
        Assert.Null(l1[PieceType.Yellow]);
        Assert.Equal(64, l1[PieceType.Blue].MaxCount);
        Assert.Equal(0f, l1[PieceType.Blue][8]);

        LevelData l2 = LevelData.Parse(Res("LevelData/LevelData_002.txt"));
        Assert.Equal(GameMode.Time, l2.GameMode);
        Assert.Equal(7, l2.Layout.Width);
        Assert.Null(l2.CoordsGuide); // an empty guide field parses to null
        // The layout is 7 wide, so column 7 lies outside it, and the cell indexer answers null
        // there instead of throwing.
        Assert.Null(l2[7, 0]);

        LevelData l3 = LevelData.Parse(Res("LevelData/LevelData_003.txt"));
        // The cell indexer returns the LayoutGrid at 2,2, with its piece index and life strength
        // as written in level 3.
        Assert.Equal(6, l3[2, 2].PieceIndex);
        Assert.Equal(8, l3[2, 2].LifeStrength);
        Assert.Equal(3, l3[WinRequirement.Bomb]);
        LevelData l5 = LevelData.Parse(Res("LevelData/LevelData_005.txt"));
        Assert.Equal(1, l5[2, 3].PanelIndex);
        Assert.Equal(2, l5[WinRequirement.Treasure1]);

        // The old guide format "x*y/x*y" reads as Down hints.
        GuideInfo[] old = "1*2/3*4".StringToGuideInfo();
        // Each slash-separated part is one x*y hint, so the second hint is 3,4, with Y equal to 4.
        Assert.Equal(GuideDirection.Down, old[1].Direction);
        Assert.Equal(4, old[1].Y);
    }

    [Fact]
    public void LayoutGridHelpersAndSizeRules()
    {
        // A new Layout is 8 by 8 (adding a column gives 9), so 7,7 is its far corner.
        Layout layout = new Layout();
        LayoutGrid corner = layout.Grids[7, 7];
        // The helpers return new arrays that hold the same LayoutGrid objects. Adding a column
        // appends index 8 with a new cell, and removing one drops the last column.
        LayoutGrid[,] wider = layout.Grids.GridsWidthAddByOne();
        Assert.Equal(9, wider.GetLength(0));
        Assert.Same(corner, wider[7, 7]);
        Assert.NotNull(wider[8, 7]);
        Assert.Same(corner, wider.GridsWidthDeductByOne()[7, 7]);
        Assert.Equal(7, layout.Grids.GridsWidthDeductByOne().GetLength(0));
        LayoutGrid[,] taller = layout.Grids.GridsHeightAddByOne(); // a new row 0, the old rows move up
        Assert.Same(corner, taller[7, 8]);
        Assert.Same(corner, taller.GridsHeightDeductByOne()[7, 7]);

        // Width 5 and height 9 throw a plain Exception, while 6, 7 and 8 are accepted below.
        Assert.Throws<Exception>(() => layout.Width = 5);
        Assert.Throws<Exception>(() => layout.Height = 9);
        LayoutGrid kept = layout.Grids[5, 6];
        // Shrinking to 6 by 7 keeps cell 5,6, the far corner that still fits.
        layout.Width = 6;
        layout.Height = 7;
        Assert.Equal(7, layout.Grids.GetLength(1));
        Assert.Same(kept, layout.Grids[5, 6]); // cells that still fit are kept
        LayoutGrid[,] grids = layout.Grids;
        layout.Width = 6; // the same size leaves the grid untouched
        Assert.Same(grids, layout.Grids);
        // Height goes back to 8 before the round trip, so the parse must restore 6 by 8 and the
        // panel at 1,2.
        layout.Height = 8;

        layout.Grids[1, 2].PanelIndex = 1;
        Layout back = Layout.Parse(layout.ToString());
        Assert.Equal(6, back.Width);
        Assert.Equal(8, back.Height);
        Assert.Equal(1, back.Grids[1, 2].PanelIndex);
        Assert.Null(back.PieceLimit); // empty limits are written empty and read as null
    }

    [Fact]
    public void GuideInformationsRoundTripAndLookup()
    {
        // Parse, write back to JSON, and parse again. The indexer finds an entry by level and
        // moment, and answers null where the file has none.
        GuideInformations infos = GuideInformations.ParseFromJson(Res("GuideInfos/GuideInfos.txt"));
        GuideInformations back = GuideInformations.ParseFromJson(infos.ToJsonString());
        Assert.Equal(infos.Informations.Length, back.Informations.Length);
        GuideInformation fail = back[3, GuideMoment.Fail];
        Assert.Equal(infos[3, GuideMoment.Fail].message, fail.message);
        Assert.Equal(1, fail.guideTimes);
        Assert.Null(back[2, GuideMoment.Start]);
        Assert.Null(back[1, GuideMoment.Win]);
        // GuideTimes may be missing (0); the other keys are required.
        Assert.Equal(0, GuideInformation.ParseFromJson("{\"Level\":\"4\",\"GuideMoment\":\"Win\",\"GuideType\":\"Rock\",\"Message\":\"m\"}").guideTimes);
        // Only Level is present, so parsing must fail. ThrowsAny accepts any exception type.
        Assert.ThrowsAny<Exception>(() => GuideInformation.ParseFromJson("{\"Level\":\"4\"}"));
        Assert.Null(GuideInformations.ParseFromJson(""));
    }

    [Fact]
    public void ItemSkillLimitsFallBackToOne()
    {
        // Limits run in the order Hook, Bait, Timer, FrostArrow, FireArrow, SlashDown. Keys left
        // out of the JSON, or all of them for an empty string, fall back to 1.
        Assert.Equal(new[] { 1, 2, 2, 1, 3, 5 }, ItemSkillLimits.Parse(Res("LevelData/ItemSkillLimits.txt")).Limits);
        Assert.Equal(new[] { 1, 4, 1, 1, 1, 7 }, ItemSkillLimits.Parse("{\"Bait\":4,\"SlashDown\":7}").Limits);
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, ItemSkillLimits.Parse("").Limits);
        // No value here is 1, so a key lost in the round trip could not hide behind the fallback.
        string text = new ItemSkillLimits(new[] { 2, 3, 4, 5, 6, 7 }).ToString();
        Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, ItemSkillLimits.Parse(text).Limits);
    }

    [Fact]
    public void BadInputWhereTheCodeChecksIt()
    {
        // Empty or null text gives null from the first four parsers but default objects from
        // Layout, LayoutGrid and PieceLimit. Input with too few fields throws
        // IndexOutOfRangeException instead of returning null.
        Assert.Null(LevelData.Parse(""));
        Assert.Null(GameWinCondition.Parse(null));
        Assert.Null(SimpleCondition.Parse(""));
        Assert.Null(GuideInfo.Parse(""));
        Assert.Equal(8, Layout.Parse("").Width);
        Assert.Equal(0, LayoutGrid.Parse("").PieceIndex);
        Assert.Equal(PieceType.Blue, PieceLimit.Parse("").Type);
        Assert.Throws<IndexOutOfRangeException>(() => SimpleCondition.Parse("2"));
        Assert.Throws<IndexOutOfRangeException>(() => Layout.Parse("0。0。0。0,1"));
        Assert.Throws<IndexOutOfRangeException>(() => GameWinCondition.Parse("1@2"));
    }
}
