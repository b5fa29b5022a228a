/*
 * Reads and writes the game's text-encoded level data. The path helpers name one level file in
 * three places: the Resources load path, the project-relative asset path and the absolute path
 * under Application.dataPath. The Read methods load copies from the persistent data folder that
 * LevelDataDownloader fills. Extension methods turn arrays into delimited strings and back, with a
 * separate separator for each level of nesting (',' for flat values and grid cells, '~' between
 * objects, '/' and '*' in old guide data). The remaining helpers resize LayoutGrid matrices by one
 * row or column, and search or sum small arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class DataRwer{

    private const string fileNamePrefix = "LevelData_";
    private const string fileNameSuffix = ".txt";

    private static int currentLevel = 0;

    /// <summary>
    /// The number is padded to three digits, so level 7 gives "LevelData/LevelData_007". There is
    /// no extension because Resources.Load takes paths without one.
    /// </summary>
    public static string GetResourcesPath(int level){
        return "LevelData/LevelData_" + level.ToString("000");
    }

    public static string GetAssetsPath(int level){
        return "Assets/AssetsTs/Resources/LevelData/LevelData_" + level.ToString("000") + fileNameSuffix;
    }

    public static string GetFilePath(int level){
        return Application.dataPath + "/AssetsTs/Resources/LevelData/LevelData_" + level.ToString("000") + fileNameSuffix;
    }

    public static string ReadLoadingTips(){
        return File.ReadAllText(Application.persistentDataPath + "/LoadingTips.txt");
    }

    public static string ReadGuideInfos(){
        return File.ReadAllText(Application.persistentDataPath + "/GuideInfos.txt");
    }

    public static string ReadItemSkillLimits(){
        return File.ReadAllText(Application.persistentDataPath + "/ItemSkillLimits.txt");
    }


    /// <summary>
    /// Reads the persistent copy written by LevelDataDownloader. File.ReadAllText throws if that
    /// file has not been copied or downloaded yet.
    /// </summary>
    public static string Read(int level){
        return File.ReadAllText(Application.persistentDataPath + "/LevelData_" + level.ToString("000") + fileNameSuffix);
    }

    /// <summary>
    /// 简单数组转字符串，格式为  （1,2,3,4）
    /// </summary>
    /// <param name="array"></param>
    /// <returns></returns>
    public static string SimpleArrayToString(this Array array){
        // Null and empty arrays both give null, not an empty string. For {1, 2, 3} the result is
        // "1,2,3", the form ParseToFloatArray reads back.
        if (array == null || array.Length == 0)
            return null;
        string result = array.GetValue(0).ToString();
        if (array.Length > 1){
            for (int i = 1; i < array.Length; i++)
                result += "," + array.GetValue(i).ToString();
        }
        return result;
    }

    /// <summary>
    /// 二维对象数组转字符串，按行排列，最后一项为宽度，格式为：（a,b,c,d,2）
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="array"></param>
    /// <returns></returns>
    public static string ArrayToString<T>(this T[,] array)where T:class{
        if (array == null || array.Length == 0)
            return null;
        // Cells are written row by row, with y in the outer loop and x in the inner one. A 3×2
        // array gives [0,0],[1,0],[2,0],[0,1],[1,1],[2,1] followed by ",3". The first cell is
        // written before the loop, which is why the loop skips i = 0, j = 0.
        string result = array[0, 0].ToString();
        if (array.Length > 1){
            for (int i = 0; i < array.GetLength(1); i++){
                for (int j = 0; j < array.GetLength(0); j++){
                    if (i != 0 || j != 0)
                        result += "," + array[j, i].ToString();
                }
            }
        }
        // The width (the first dimension) ends the string so that ParseToLayoutGridArray can
        // rebuild the rows.
        result += "," + array.GetLength(0);
        return result;
    }

    /// <summary>
    /// 对象数组转字符串，格式为：1~2~3~4~5
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="array"></param>
    /// <returns></returns>
    public static string ArrayToString<T>(this T[] array)where T:class{
        if (array == null || array.Length == 0)
            return null;
        string result = array[0].ToString();
        if(array.Length > 1){
            for (int i = 1; i < array.Length; i++)
                result += "~" + array[i].ToString();
        }
        return result;
    }

    /// <summary>
    /// 字符串转指示数组，格式为：1O2O0~3O4O1（旧版：1*2/3*4）
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static GuideInfo[] StringToGuideInfo(this string str){
        if (string.IsNullOrEmpty(str))
            return null;
        //旧版数据
        if(str.Contains("*")){
            // Old data is recognised by any '*' anywhere in the string. Entries split on '/' and
            // coordinates on '*'; the coordinates are read as floats, truncated, and every entry
            // points Down. "1*2/3*4" gives (1,2,Down) and (3,4,Down), and an empty entry becomes a
            // null element.
            string[] strs = str.Split('/');
            GuideInfo[] result = new GuideInfo[strs.Length];
            for (int i = 0; i < strs.Length; i++){
                if (string.IsNullOrEmpty(strs[i])) result[i] = null;
                else{
                    string[] ss = strs[i].Split('*');
                    result[i] = new GuideInfo((int)float.Parse(ss[0]), (int)float.Parse(ss[1]), GuideDirection.Down);
                }  
            }
            return result;
        }
        // In the new format each '~' entry goes to GuideInfo.Parse, which also returns null for an
        // empty entry. So "1O2O0~" gives a two-element array ending in null.
        string[] strs2 = str.Split('~');
        GuideInfo[] result2 = new GuideInfo[strs2.Length];
        for (int i = 0; i < strs2.Length;i++){
            result2[i] = GuideInfo.Parse(strs2[i]);
        }
        return result2;
    }

    /// <summary>
    /// 字符串转拼图限制，格式为：0。0。64。1,1,1~1。0。64。1,1,1
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static PieceLimit[] ParseToPieceLimitArray(this string str){
        if (string.IsNullOrEmpty(str))
            return null;
        string[] strs = str.Split('~');
        PieceLimit[] result = new PieceLimit[strs.Length];
        for (int i = 0; i < strs.Length; i++)
            result[i] = PieceLimit.Parse(strs[i]);
        return result;
    }

    /// <summary>
    /// 字符串转简单条件，各条件以~分隔
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static SimpleCondition[] ParseToSimpleConditionArray(this string str){
        if (string.IsNullOrEmpty(str))
            return null;
        string[] strs = str.Split('~');
        SimpleCondition[] result = new SimpleCondition[strs.Length];
        for (int i = 0; i < strs.Length; i++)
            result[i] = SimpleCondition.Parse(strs[i]);
        return result;
    }

    /// <summary>
    /// 字符转float数组，格式为：1.1,2.2,3.3,4.4,5.5
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static float[] ParseToFloatArray(this string str){
        if (string.IsNullOrEmpty(str))
            return null;
        string[] strs = str.Split(',');
        float[] result = new float[strs.Length];
        for (int i = 0; i < strs.Length; i++)
            result[i] = float.Parse(strs[i]);
        return result;
    }

    /// <summary>
    /// 字符转LayoutGrid数组，格式为：1。1。1。1,2。2。2。2,3。3。3。3,宽度
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static LayoutGrid[,] ParseToLayoutGridArray(this string str){
        if (string.IsNullOrEmpty(str))
            return null;
        string[] strs = str.Split(',');
        // The last field is the width; the height comes from integer division. For example, 49
        // fields with width 6 give 48 cells, and 48/6 = 8 rows.
        int width = int.Parse(strs[strs.Length - 1]);
        LayoutGrid[,] result = new LayoutGrid[width, (strs.Length - 1) / width];
        for (int i = 0; i < strs.Length - 1;i++){
            // Field i lands at x = i % width, y = i / width, the same row-by-row order
            // ArrayToString writes. With width 6, field 7 goes to [1,1].
            result[i % width, i / width] = LayoutGrid.Parse(strs[i]);
        }
        return result;
    }

    public static LayoutGrid[,] GridsWidthAddByOne(this LayoutGrid[,] grids){
        // Appends a column of new LayoutGrid cells at the right edge. Existing cells keep their
        // coordinates and stay the same objects.
        LayoutGrid[,] result = new LayoutGrid[grids.GetLength(0) + 1, grids.GetLength(1)];
        for (int y = 0; y < result.GetLength(1); y++)
        {
            for (int x = 0; x < result.GetLength(0); x++)
                result[x, y] = x < grids.GetLength(0) ? grids[x, y] : new LayoutGrid();
        }
        return result;
    }

    public static LayoutGrid[,] GridsWidthDeductByOne(this LayoutGrid[,] grids){
        // Drops the rightmost column and keeps every other column at the same x.
        LayoutGrid[,] result = new LayoutGrid[grids.GetLength(0) - 1, grids.GetLength(1)];
        for (int y = 0; y < result.GetLength(1); y++)
        {
            for (int x = 0; x < result.GetLength(0); x++)
                result[x, y] = grids[x, y];
        }
        return result;
    }

    public static LayoutGrid[,] GridsHeightAddByOne(this LayoutGrid[,] grids){
        // Inserts the new row at y = 0 and shifts every old row by one, so old [x,0] becomes
        // [x,1]. Unlike the width methods, this grows at the y = 0 edge.
        LayoutGrid[,] result = new LayoutGrid[grids.GetLength(0), grids.GetLength(1) + 1];
        for (int y = 0; y < result.GetLength(1); y++)
        {
            for (int x = 0; x < result.GetLength(0); x++)
                result[x, y] = y == 0 ? new LayoutGrid() : grids[x, y - 1];
        }
        return result;
    }

    public static LayoutGrid[,] GridsHeightDeductByOne(this LayoutGrid[,] grids){
        // Removes row y = 0 and moves each remaining row back by one, reversing
        // GridsHeightAddByOne.
        LayoutGrid[,] result = new LayoutGrid[grids.GetLength(0), grids.GetLength(1) - 1];
        for (int y = 0; y < result.GetLength(1); y++)
        {
            for (int x = 0; x < result.GetLength(0); x++)
                result[x, y] = grids[x, y + 1];
        }
        return result;
    }

    public static PieceLimit GetLimitFromType(this PieceLimit[] limits, PieceType type){
        // Returns the first limit whose Type matches, so when types are duplicated the later
        // entries are never found. It returns null when nothing matches or the array is null or
        // empty.
        if (limits == null || limits.Length == 0)
            return null;
        foreach (PieceLimit limit in limits){
            if (limit.Type == type)
                return limit;
        }
        return null;
    }

    public static float SumValue(this float[] array){
        // Null or empty arrays sum to 0.
        if (array == null || array.Length == 0)
            return 0;
        float result = 0;
        foreach (float f in array)
            result += f;
        return result;
    }

    /// <summary>
    /// Returns the index of the first guide at (x, y), or -1 when the list is null, empty or has no
    /// such coordinate.
    /// </summary>
    public static int ContainCoord(this List<GuideInfo> infos, int x, int y){
        if (infos == null || infos.Count == 0)
            return -1;
        for (int i = 0; i < infos.Count; i++){
            if (infos[i].X == x && infos[i].Y == y)
                return i;
        }
        return -1;
    }
}
