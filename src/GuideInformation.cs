/*
 * Holds tutorial guide entries, each tied to a level and a moment, and converts them to and from
 * JSON through Hashtable extension methods. GuideInformations wraps an array of GuideInformation.
 * Read loads the stored text through DataRwer and parses it. ParseFromJson treats each hashtable
 * value as one entry's own JSON string, and ToJsonString writes the entries under their index.
 * GuideTimesKey builds a string key for each level and moment, used to count how often a guide was
 * shown.
 */
using System.Collections;
using System;
using System.Collections.Generic;

public class GuideInformations
{

    private GuideInformation[] informations = new GuideInformation[] { };

    public GuideInformations(ICollection<GuideInformation> informations)
    {
        // Copies into a new array, so later changes to the passed collection do not show here; a
        // null collection throws.
        this.informations = new List<GuideInformation>(informations).ToArray();
    }

    public static GuideInformations Read
    {
        // Reads and parses again on every access, and gives null when the stored text is null or
        // empty.
        get { return GuideInformations.ParseFromJson(DataRwer.ReadGuideInfos());}
    }

    public GuideInformation this[int level,GuideMoment moment]
    {
        get
        {
            // A linear scan; when several entries share a level and moment, only the first is ever
            // returned.
            foreach (GuideInformation info in informations)
            {
                if (info.level == level && info.guideMoment == moment)
                    return info;
            }
            return null;
        }
    }


    public GuideInformation[] Informations
    {
        // Returns the internal array itself, so callers can replace its elements in place.
        get {return this.informations;}
    }

    public string ToJsonString()
    {
        Hashtable ht = new Hashtable();
        for (int i = 0; i < informations.Length; i++ )
        {
            // Keys are integer indices, and each value is already a JSON string from the entry's
            // own ToJsonString.
            ht.Add(i,informations[i].ToJsonString());
        }
        return ht.toJson();
    }

    public static GuideInformations ParseFromJson(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        Hashtable ht = str.hashtableFromJson();
        // Only the values are read; Hashtable key order is not defined, so entries can come back
        // in a different order than they were saved.
        ICollection values = ht.Values;
        List<GuideInformation> informations =new List<GuideInformation>();
        foreach (var item in values)
        {
            GuideInformation info = GuideInformation.ParseFromJson(item.ToString());
            // Only an empty value string gives null and is skipped; malformed entries throw
            // instead.
            if(info!=null)
                informations.Add(info);
        }
        return new GuideInformations(informations);
    }
}
public class GuideInformation
{
    /// <summary>
    /// 在哪个关卡出现
    /// </summary>
    public int level = 1;
    /// <summary>
    /// 在什么时刻引导
    /// </summary>
    public GuideMoment guideMoment;
    /// <summary>
    /// 引导类型
    /// </summary>
    public TitleItem guideType = TitleItem.Caution;
    /// <summary>
    /// 引导的内容
    /// </summary>
    public string message = string.Empty;
    /// <summary>
    /// 出现最大次数
    /// </summary>
    public int guideTimes = 0;

    public GuideInformation()
    {
        this.level = 1;
        this.guideMoment = GuideMoment.Start;
        this.guideType = TitleItem.Caution;
        this.message = string.Empty;
        this.guideTimes = 0;
    }

    public GuideInformation( int level, GuideMoment guideMoment, TitleItem guideType, string message,int guideTimes)
    {
        this.level = level;
        this.guideMoment = guideMoment;
        this.guideType = guideType;
        this.message = message;
        this.guideTimes = guideTimes;
    }

    public string GuideTimesKey
    {
        // For example, level 3 with moment Start gives "GuideInfo3StartGuidedTimes".
        get { return "GuideInfo" + level.ToString() + this.guideMoment.ToString() + "GuidedTimes"; }
    }

    public string ToJsonString()
    {
        Hashtable ht = new Hashtable();
        ht.Add("Level", this.level.ToString());
        ht.Add("GuideMoment", this.guideMoment.ToString());
        ht.Add("GuideType", this.guideType.ToString());
        ht.Add("Message", this.message);
        // guideTimes is stored as a number while the other fields are strings; ParseFromJson reads
        // both through ToString.
        ht.Add("GuideTimes",this.guideTimes);
        return ht.toJson();
    }

    public static GuideInformation ParseFromJson(string str)
    {
        if(string.IsNullOrEmpty(str))
        {
            return null;
        }
        Hashtable ht = str.hashtableFromJson();

        // Level, GuideMoment, GuideType and Message are required, because a missing key makes
        // ToString throw. The enums are matched by name, case-sensitively.
        int level = int.Parse(ht["Level"].ToString());
        GuideMoment moment = (GuideMoment)Enum.Parse(typeof(GuideMoment), ht["GuideMoment"].ToString());
        TitleItem type =  (TitleItem)Enum.Parse(typeof(TitleItem), ht["GuideType"].ToString());
        string info = ht["Message"].ToString();
        int times = 0;
        // GuideTimes is optional and defaults to 0, so JSON written without it still loads.
        if (ht.ContainsKey("GuideTimes"))
        {
            times = int.Parse(ht["GuideTimes"].ToString());
        }
        return new GuideInformation(level, moment, type, info, times);
    }

}
