/*
 * Pairs one win requirement with the count needed. It is serialized as the requirement's integer
 * value and the count joined by '#', and parsed back the same way.
 */
using System;

public class SimpleCondition
{
    public SimpleCondition()
    {
        // Defaults to Score with a count of 0.
        this.WinRequirement = global::WinRequirement.Score;
        this.CountNeedToClear = 0;
    }

    public SimpleCondition(WinRequirement require,int count)
    {
        this.WinRequirement = require;
        this.CountNeedToClear = count;
    }
    /// <summary>
    /// 需求内容
    /// </summary>
    public WinRequirement WinRequirement
    {
        get;
        private set;
    }
    /// <summary>
    /// 清除数量
    /// </summary>
    public int CountNeedToClear
    {
        get;
        private set;
    }

    public override string ToString()
    {
        // For example, requirement value 2 with count 30 gives "2#30", so the count text must not
        // contain '#'.
        return string.Format("{0}#{1}", (int)this.WinRequirement, this.CountNeedToClear);
    }
    public static SimpleCondition Parse(string str)
    {
        // Null or empty input gives null. Otherwise both fields must be integers, and any integer
        // is cast to WinRequirement without a range check.
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        string[] strs = str.Split(new char[]{'#'});
        return new SimpleCondition((WinRequirement)(int.Parse(strs[0])), int.Parse(strs[1]));
    }
}
