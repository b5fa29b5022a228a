/*
 * Describes one level's setup: layout, game mode, move or time limit, coordinate guides, guide
 * count, win condition, and allowed items and skills. It converts that setup to and from one
 * '&'-separated string. GetData parses a level's stored text from DataRwer, then rebuilds the
 * allowed items and skills. Each one is allowed when its PlayerPrefs flag is true or the level
 * reaches its threshold in ItemSkillLimits. UnLockItem and UnLockSkill write those flags as one
 * JSON table under a shared key. The limits are indexed with all item types first and then all
 * skill types.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public class LevelData
{
    /// <summary>
    /// The PlayerPrefs key for a JSON object that maps item and skill enum names to true or false
    /// unlock flags.
    /// </summary>
    private const string ItemSkillUnLockKey = "ItemSkillUnlock";
    /// <summary>
    /// Set on each GetData call; it is also the object GetData returns.
    /// </summary>
    private static LevelData currentData;

    /// <summary>
    /// Builds a default level: an 8x8 grid of new LayoutGrid cells, a Moves limit of 10, at most 3
    /// guides, no coordinate guides, and a win condition with zero thresholds and no conditions.
    /// </summary>
    public LevelData(int level)
    {
        this.Level = level;
        this.AllowedItems = new ItemType[] {ItemType.Hook, ItemType.Bait};
        this.AllowedSkills = new SkillType[] { SkillType.FrostArrow, SkillType.FireArrow,SkillType.SlashDown};
        this.CoordsGuide = new GuideInfo[]{};
        LayoutGrid[,] grids = new LayoutGrid[8, 8];
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                grids[j, i] = new LayoutGrid();

            }
        }
        List<PieceLimit> pl = new List<PieceLimit>();
        for (int i = 0; i < 6; i++)
        {
            // Adds one PieceLimit for each PieceType value 0 to 5, all built with the same
            // arguments.
            pl.Add(new PieceLimit((PieceType)i, 0, 64, new float[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f }));
        }
        this.Layout = new Layout(grids, pl.ToArray());
        this.GameMode = GameMode.Moves;
        MovesOrTimeLimit = 10;
        this.MaxCountOfGuide = 3;
        this.WinCondition = new GameWinCondition();
    }

    public LevelData(int level, GuideInfo[] coordsGuide, Layout layout, GameMode gameMode, int limit, int guide, GameWinCondition condition)
    {
        this.Level = level;
        this.CoordsGuide = coordsGuide;
        this.Layout = layout;
        this.GameMode = gameMode;
        // The second item depends on the mode: Bait for move-limited levels, Timer for timed
        // ones.
        this.AllowedItems = new ItemType[] { ItemType.Hook,(gameMode==GameMode.Moves ?ItemType.Bait : ItemType.Timer)};
        // The allowed skills here are always these three; GetData replaces both the item and skill
        // lists after parsing.
        this.AllowedSkills = new SkillType[] { SkillType.FrostArrow, SkillType.FireArrow,SkillType.SlashDown};
        this.MovesOrTimeLimit = limit;
        this.MaxCountOfGuide = guide;
        this.WinCondition = condition;
    }

    public LayoutGrid this[int x, int y]
    {
        get
        {
            // Returns null when x or y is at or past the grid size; only the upper bound is
            // tested.
            if (x < this.Layout.Grids.GetLength(0) && y < this.Layout.Grids.GetLength(1))
            {
                return this.Layout.Grids[x, y];
            }
            return null;
        }
    }

    public PieceLimit this[PieceType piece]
    {
        get
        {
            // The first matching limit wins, and null means the piece type has no entry.
            foreach (PieceLimit pl in this.Layout.PieceLimit)
            {
                if (pl.Type == piece)
                {
                    return pl;
                }
            }
            return null;
        }
    }

    public int this[WinRequirement require]
    {
        get
        {
            // Returns the count of the first condition with that requirement, or 0 when the level
            // has none, so 0 also means not required.
            foreach (SimpleCondition condition in this.WinCondition.Conditions)
            {
                if (condition.WinRequirement == require)
                {
                    return condition.CountNeedToClear;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// 关卡数
    /// </summary>
    public int Level{get;set;}
    /// <summary>
    /// 可用道具
    /// </summary>
    public ItemType[] AllowedItems{get;private set;}
    /// <summary>
    /// 可用技能
    /// </summary>
    public SkillType[] AllowedSkills{get;private set;}

    /// <summary>
    /// 坐标指引
    /// </summary>
    public GuideInfo[] CoordsGuide{get;private set;}
    /// <summary>
    /// 内容布局
    /// </summary>
    public Layout Layout{get;private set;}
    /// <summary>
    /// 游戏模式
    /// </summary>
    public GameMode GameMode{get;private set;}
    /// <summary>
    /// 进攻数或时间
    /// </summary>
    public int MovesOrTimeLimit{get;private set;}

    /// <summary>
    /// 最大指引次数
    /// </summary>
    public int MaxCountOfGuide{get;private set;}

    /// <summary>
    /// 通关描述
    /// </summary>
    public GameWinCondition WinCondition{get;private set;}

    public override string ToString()
    {
        // The fields, in order: level, items, skills, layout, mode as an int, limit, guide count,
        // win condition and coordinate guides. Layout, win condition and guide text must not
        // contain '&'.
        return string.Format("{0}&{1}&{2}&{3}&{4}&{5}&{6}&{7}&{8}", this.Level,
                                                                    this.ItemTypeArrayToString(AllowedItems),
                                                                    this.SkillTypeArrayToString(AllowedSkills),
                                                                    this.Layout,
                                                                    (int)this.GameMode,
                                                                    this.MovesOrTimeLimit,
                                                                    this.MaxCountOfGuide,
                                                                    this.WinCondition,
                                                                    this.CoordsGuide.ArrayToString());
    }

    public static LevelData Parse(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        // Needs at least eight fields. Fields 1 and 2 are not read, since the constructor rebuilds
        // items and skills from the mode. The guides at index 8 are optional and default to an
        // empty array.
        string[] strs = str.Split(new char[]{'&'});
        return new LevelData(int.Parse(strs[0]), strs.Length >=9 ? strs[8].StringToGuideInfo() : new GuideInfo[] { }, Layout.Parse(strs[3]), (GameMode)(int.Parse(strs[4])), int.Parse(strs[5]), int.Parse(strs[6]), GameWinCondition.Parse(strs[7]));
    }

    public static LevelData GetData(int level)
    {
        // The level's text is loaded and parsed again on every call, so each call returns a new
        // object.
        currentData = Parse(DataRwer.Read(level));
        string str = UnityEngine.PlayerPrefs.GetString(ItemSkillUnLockKey, string.Empty);
        //将json字符串转换为ht
        Hashtable ht = str.hashtableFromJson();
        // If the flag text parses to null, an empty table is used, so only the level thresholds
        // decide.
        if (ht == null)
        {
            ht = new Hashtable();
        }
        //获取道具技能解锁等级
        ItemSkillLimits limits = ItemSkillLimits.Read();
        // Each loop casts its index to the enum, which relies on ItemType and SkillType values
        // running from 0 to count minus one.
        int itemLength = Enum.GetNames(typeof(ItemType)).Length;
        int skillLength = Enum.GetNames(typeof(SkillType)).Length;
        List<ItemType> items = new List<ItemType>();
        List<SkillType> skills = new List<SkillType>();
        //比较道具的解锁
        for (int i = 0; i < itemLength; i++)
        {
            // Skips the item that does not fit the mode: Bait in timed levels and Timer in
            // move-limited ones.
            if ((i == (int)ItemType.Bait && currentData.GameMode == GameMode.Time)
                || (i == (int)ItemType.Timer && currentData.GameMode == GameMode.Moves))
            {
                continue;
            }
            string key = ((ItemType)i).ToString();
            // A true flag unlocks regardless of level; a false flag or a missing key falls back to
            // the threshold. For example, with threshold 5, level 4 without a flag is excluded and
            // level 5 is included. Flag values go through bool.Parse, so text other than true or
            // false throws.
            if (ht.ContainsKey(key) && bool.Parse(ht[key].ToString()))
            {
                items.Add((ItemType)i);
                continue;
            }
            else if (level >= limits.Limits[i])
            {
                items.Add((ItemType)i);
            }
        }
        //比较技能的解锁
        for (int j = 0; j < skillLength; j++)
        {
            // Skill thresholds come after all the item thresholds. For example, with 4 item types,
            // skill 0 reads Limits[4].
            string key = ((SkillType)j).ToString();
            if (ht.ContainsKey(key) && bool.Parse(ht[key].ToString()))
            {
                skills.Add((SkillType)j);
                continue;
            }
            else if (level >= limits.Limits[j + itemLength])
            {
                skills.Add((SkillType)j);
            }
        }
        // Replaces the lists set by the constructor, so the result is whatever the flags and
        // thresholds allow for this mode.
        currentData.AllowedItems = items.ToArray();
        currentData.AllowedSkills = skills.ToArray();
        return currentData;
    }

    public static int GetUnLockLevel(ItemType item)
    {
        ItemSkillLimits limits = ItemSkillLimits.Read();
        // Reads the limits fresh on each call; the item's int value is the index directly.
        return limits.Limits[(int)item];
    }
    public static int GetUnLockLevel(SkillType skill)
    {
        ItemSkillLimits limits = ItemSkillLimits.Read();
        // Offsets by the item count to match the item-then-skill order that GetData uses.
        return limits.Limits[(int)skill+ Enum.GetNames(typeof(ItemType)).Length];
    }

    public void Save()
    {
    }

    private string ItemTypeArrayToString(ItemType[] itemTypeArray)
    {
        // Returns null for a null or empty array, which string.Format writes as an empty field.
        if (itemTypeArray == null || itemTypeArray.Length == 0)
        {
            return null;
        }
        // Joins the enum int values with commas; for example, values 0 and 1 become "0,1".
        string str = ((int)itemTypeArray[0]).ToString();
        if (itemTypeArray.Length > 1)
        {
            for (int i = 1; i < itemTypeArray.Length; i++)
            {
                str = str + "," + ((int)itemTypeArray[i]);
            }
        }
        return str;
    }

    private string SkillTypeArrayToString(SkillType[] skillTypeArray)
    {
        if (skillTypeArray == null || skillTypeArray.Length == 0)
        {
            return null;
        }
        string str = ((int)skillTypeArray[0]).ToString();
        if (skillTypeArray.Length > 1)
        {
            for (int i = 1; i < skillTypeArray.Length; i++)
            {
                str = str + "," + ((int)skillTypeArray[i]);
            }
        }
        return str;
    }

    private static ItemType[] StringToItemType(string str)
    {
        // The reverse of the array-to-string helpers: null for empty input, and non-numeric parts
        // throw in int.Parse.
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        string[] strs = str.Split(new char[]{','});
        ItemType[] itemTypeArray = new ItemType[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            itemTypeArray[i] = (ItemType)(int.Parse(strs[i]));
        }
        return itemTypeArray;
    }

    private static SkillType[] StringToSkillType(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        string[] strs = str.Split(new char[]{','});
        SkillType[] skillTypeArray = new SkillType[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            skillTypeArray[i] =(SkillType)(int.Parse(strs[i]));
        }
        return skillTypeArray;
    }
    /// <summary>
    /// 解锁道具
    /// </summary>
    /// <param name="item"></param>
    public static void UnLockItem(ItemType item)
    {
        // If nothing is stored yet, every item and skill name is added as false before the target
        // is set, so the saved JSON lists all flags.
        string str = UnityEngine.PlayerPrefs.GetString(ItemSkillUnLockKey, string.Empty);
        Hashtable ht =new Hashtable();
        int itemLength = Enum.GetNames(typeof (ItemType)).Length;
        int skillLength =Enum.GetNames(typeof (SkillType)).Length;
        if (string.IsNullOrEmpty(str))
        {
            // Hashtable.Add throws on a repeated key, so item and skill names must all be
            // different.
            for (int i = 0; i < itemLength; i++)
            {
                ht.Add(((ItemType) i).ToString(), false);
            }
            for (int i = 0; i < skillLength; i++)
            {
                ht.Add(((SkillType)i).ToString(), false);
            }
        }else
        {
            ht = str.hashtableFromJson();
        }
        var itemkey = item.ToString();
        // An item whose name is not already in the stored table is not added, so its flag stays
        // missing.
        if (ht.ContainsKey(itemkey))
        {
            ht[itemkey] = true;
        }
        string jsonStr = ht.toJson();
        UnityEngine.PlayerPrefs.SetString(ItemSkillUnLockKey,jsonStr);
    }

    /// <summary>
    /// 解锁技能
    /// </summary>
    /// <param name="skill"></param>
    public static void UnLockSkill(SkillType skill)
    {
        // Follows the same read, seed, set and write steps as UnLockItem on the same key, so item
        // and skill flags share one table.
        string str = UnityEngine.PlayerPrefs.GetString(ItemSkillUnLockKey, string.Empty);
        Hashtable ht = new Hashtable();
        int itemLength = Enum.GetNames(typeof(ItemType)).Length;
        int skillLength = Enum.GetNames(typeof(SkillType)).Length;
        if (string.IsNullOrEmpty(str))
        {
            for (int i = 0; i < itemLength; i++)
            {
                ht.Add(((ItemType)i).ToString(), false);
            }
            for (int i = 0; i < skillLength; i++)
            {
                ht.Add(((SkillType)i).ToString(), false);
            }
        }
        else
        {
            ht = str.hashtableFromJson();
        }
        var skillkey = skill.ToString();
        // A skill name missing from the stored table is left out, just as in UnLockItem.
        if (ht.ContainsKey(skillkey))
        {
            ht[skillkey] = true;
        }
        string jsonStr = ht.toJson();
        UnityEngine.PlayerPrefs.SetString(ItemSkillUnLockKey, jsonStr);
    }
}
