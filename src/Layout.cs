/*
 * Defines the level layout model and its text form. A Layout holds a matrix of LayoutGrid cells
 * and an array of PieceLimit entries. ToString and Parse in each class write and read one level of
 * a nested format: the whole layout splits on '#', DataRwer splits cells on ',' and limits on '~',
 * and the fields of one cell or limit split on '。'. GuideInfo uses the letter 'O' between its
 * fields. ItemSkillLimits keeps one flat array of counts, items first and then skills, and is read
 * from JSON keyed by enum name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class Layout{
    /// <summary>
    /// The default layout is 8 by 8, every cell a fresh LayoutGrid, with no piece limits.
    /// </summary>
    public Layout(){
        Grids = new LayoutGrid[8, 8];
        for (int i = 0; i < 8; i++){
            for (int j = 0; j < 8; j++){
                Grids[j, i] = new LayoutGrid();
            }
        }
        this.PieceLimit = new PieceLimit[0];
    }

    public Layout(LayoutGrid[,] grids,PieceLimit[] limit){
        this.Grids = grids;
        this.PieceLimit = limit;
    }

    /// <summary>
    /// 矩阵，最大为8*8，最小为6*6
    /// </summary>
    public LayoutGrid[,] Grids { get; private set; }

    public int Width{
        get{
            return Grids.GetLength(0);
        }
        set{
            // Only sizes 6 to 8 are accepted. Setting the current size does nothing, and any other
            // change goes through ResetGrids; Height follows the same rule.
            if (value < 6 || value > 8)
                throw new Exception("The grids's width can't be less than 6 or more than 8!");
            if (value != Grids.GetLength(0))
                ResetGrids(value, Grids.GetLength(1));
        }
    }

    public int Height{
        get{
            return Grids.GetLength(1);
        }
        set{
            if (value < 6 || value > 8)
                throw new Exception("The grids's height can't be less than 6 or more than 8!");
            if (value != Grids.GetLength(1))
                ResetGrids(Grids.GetLength(0), value);
        }
    }

    private void ResetGrids(int width,int height){
        // Cells that fit both the old and new sizes keep their coordinates, new positions get
        // default cells, and positions beyond the new size are dropped. So shrinking from 8 to 6
        // and growing back loses the outer two columns or rows.
        LayoutGrid[,] newGrids = new LayoutGrid[width, height];
        for (int i = 0; i < height; i++){
            for (int j = 0; j < width; j++){
                if (j < Grids.GetLength(0) && i < Grids.GetLength(1))
                    newGrids[j, i] = Grids[j, i];
                else
                    newGrids[j, i] = new LayoutGrid();
            }
        }
        Grids = newGrids;
    }

    public PieceLimit[] PieceLimit { get; private set; }

    #region Override

    public override string ToString(){
        // The '#' keeps the two halves apart, since cell lists and row chances both use commas. An
        // empty limit array writes an empty second half, which Parse reads back as null rather
        // than as an empty array.
        return string.Format("{0}#{1}", Grids.ArrayToString(), PieceLimit.ArrayToString());
    }

    public static Layout Parse(string str){
        // A null or empty string gives the default 8 by 8 layout. Otherwise the string must
        // contain '#', or strs[1] throws.
        if (string.IsNullOrEmpty(str))
            return new Layout();
        string[] strs = str.Split('#');
        return new Layout(strs[0].ParseToLayoutGridArray(), strs[1].ParseToPieceLimitArray());
    }

    #endregion
}

public class LayoutGrid{
    public LayoutGrid(){
        PanelIndex = 0;
        PieceIndex = 0;
        ColorIndex = 0;
        LifeStrength = 0;
    }

    public LayoutGrid(int panel,int piece,int color,int life){
        PanelIndex = panel;
        PieceIndex = piece;
        ColorIndex = color;
        LifeStrength = life;
    }

    /// <summary>
    /// 调色板Index
    /// </summary>
    public int PanelIndex { get; set; }

    /// <summary>
    /// 拼图Index
    /// </summary>
    public int PieceIndex { get; set; }

    /// <summary>
    /// 颜色Index
    /// </summary>
    public int ColorIndex { get; set; }

    /// <summary>
    /// 生命力
    /// </summary>
    public int LifeStrength { get; set; }

    #region Override

    public override string ToString(){
        // Fields are written in constructor order, which Parse relies on when splitting on '。'.
        return string.Format("{0}。{1}。{2}。{3}", PanelIndex, PieceIndex, ColorIndex, LifeStrength);
    }

    public static LayoutGrid Parse(string str){
        if (string.IsNullOrEmpty(str))
            return new LayoutGrid();
        string[] strs = str.Split('。');
        // At least four integer fields are expected. A missing field throws, and extra fields are
        // ignored.
        return new LayoutGrid(int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]), int.Parse(strs[3]));
    }

    #endregion
}

public class PieceLimit{
    public PieceLimit(){
        Type = PieceType.Blue;
        MinCount = 0;
        MaxCount = 64;
        // By default each of the eight rows gets chance 1.
        ChanceOfRows = new float[8] { 1, 1, 1, 1, 1, 1, 1, 1 };
    }

    public PieceLimit(PieceType type,int min,int max,float[] chances){
        Type = type;
        MinCount = min;
        MaxCount = max;
        ChanceOfRows = chances;
    }

    public float this[int row]{
        get{
            // Rows past the end of ChanceOfRows read as 0, so a short chances array leaves later
            // rows at chance 0.
            if (row < ChanceOfRows.Length)
                return ChanceOfRows[row];
            else
                return 0;
        }
    }

    public PieceType Type { get; set; }
    public int MinCount { get; set; }
    public int MaxCount { get; set; }
    public float[] ChanceOfRows { get; set; }

    #region Override

    public override string ToString(){
        // Type is written as its integer value and the chances as the comma-joined last field,
        // which Parse reads back with ParseToFloatArray.
        return string.Format("{0}。{1}。{2}。{3}", (int)Type, MinCount, MaxCount, ChanceOfRows.SimpleArrayToString());
    }

    public static PieceLimit Parse(string str){
        if (string.IsNullOrEmpty(str))
            return new PieceLimit();
        string[] strs = str.Split('。');
        return new PieceLimit((PieceType)int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]),strs[3].ParseToFloatArray());
    }

    #endregion
}

public class GuideInfo{
    public GuideInfo(){
        X = 0;
        Y = 0;
        Direction = GuideDirection.Down;
    }

    public GuideInfo(int x,int y,GuideDirection direction){
        X = x;
        Y = y;
        Direction = direction;
    }

    /// <summary>
    /// X轴坐标，0为第一个Block的坐标，依次递增1
    /// </summary>
    public int X { get; set; }

    /// <summary>
    /// Y轴坐标，0为第一个Block的坐标，依次递增1
    /// </summary>
    public int Y { get; set; }

    public GuideDirection Direction { get; set; }

    #region Overriede

    public override string ToString(){
        return string.Format("{0}O{1}O{2}", X, Y, (int)Direction);
    }

    public static GuideInfo Parse(string s){
        // Unlike the other Parse methods, an empty string gives null here rather than a default
        // object.
        if (string.IsNullOrEmpty(s))
            return null;
        string[] strs = s.Split('O');
        return new GuideInfo(int.Parse(strs[0]), int.Parse(strs[1]), (GuideDirection)int.Parse(strs[2]));
    }

    #endregion
}

public class ItemSkillLimits{

    private int[] limits = new int[0];

    public ItemSkillLimits(){
        // There is one slot per enum name, items first, and every limit starts at 1.
        int itemCount = System.Enum.GetNames(typeof(ItemType)).Length;
        int skillCount = System.Enum.GetNames(typeof(SkillType)).Length;
        limits = new int[itemCount + skillCount];
        for (int i = 0; i < itemCount + skillCount; i++)
            limits[i] = 1;
    }

    public ItemSkillLimits(int[] limits){
        this.limits = limits;
    }

    public int[] Limits{get{return limits;}}

    public override string ToString(){
        if (limits == null || limits.Length == 0)
            return null;
        Hashtable ht = new Hashtable();
        int itemCount =System.Enum.GetNames(typeof(ItemType)).Length;
        // An index below the item count maps to ItemType i, and the rest map to SkillType (i −
        // itemCount). With 3 item names, index 4 is SkillType 1.
        for (int i = 0; i < limits.Length;i++){
            if (i < itemCount)
                ht.Add((ItemType)i, limits[i]);
            else
                ht.Add((SkillType)(i - itemCount), limits[i]);
        }
        return MiniJsonExtensions.toJson(ht);
    }

    public static ItemSkillLimits Parse(string str){
        if (string.IsNullOrEmpty(str))
            return new ItemSkillLimits();
        Hashtable ht = MiniJsonExtensions.hashtableFromJson(str);
        int itemCount = System.Enum.GetNames(typeof(ItemType)).Length;
        int skillCount = System.Enum.GetNames(typeof(SkillType)).Length;

        List<int> limits = new List<int>();
        for (int j = 0; j < itemCount; j++){
            // Keys are looked up by enum name, and any name missing from the JSON gets 1. So the
            // array always has one slot per item and skill name, whatever the file holds.
            object key = ((ItemType)j).ToString();
            if (ht.ContainsKey(key))
                limits.Add(int.Parse(ht[key].ToString()));
            else
                limits.Add(1);
        }
        for (int j = 0; j < skillCount; j++){
            object key = ((SkillType)j).ToString();
            if (ht.ContainsKey(key))
               limits.Add(int.Parse(ht[key].ToString()));
            else
                limits.Add(1);
        }
        return new ItemSkillLimits(limits.ToArray());
    }

    public static ItemSkillLimits Read(){
        // Reads the persistent ItemSkillLimits file; an empty file gives all ones.
        string str = DataRwer.ReadItemSkillLimits();
        return Parse(str);
    }

}
