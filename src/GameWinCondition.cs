/// <summary>
/// 通关条件
/// </summary>
public class GameWinCondition
{
    /// <summary>
    /// The default has all star thresholds at zero and an empty, non-null Conditions array, so
    /// ToString and loops over the conditions can run.
    /// </summary>
    public GameWinCondition()
    {
        this.ScoreOneStar = 0;
        this.ScoreTwoStar = 0;
        this.ScoreThreeStar = 0;
        this.Conditions = new SimpleCondition[] { };
    }
    /// <summary>
    /// Keeps the caller's array itself; Parse passes whatever ParseToSimpleConditionArray returns.
    /// </summary>
    public GameWinCondition(int oneStar,int twoStar,int threeStar,SimpleCondition[] require)
    {
        this.ScoreOneStar=oneStar;
        this.ScoreTwoStar=twoStar;
        this.ScoreThreeStar=threeStar;
        this.Conditions = require;
    }
    /// <summary>
    /// 一颗星需要的分数
    /// </summary>
    public int ScoreOneStar
    {
        get;
        private set;
    }
    /// <summary>
    /// 两颗星需要的分数
    /// </summary>
    public int ScoreTwoStar
    {
        get;
        private set;
    }
    /// <summary>
    /// 三颗星需要的分数
    /// </summary>
    public int ScoreThreeStar
    {
        get;
        private set;
    }
    /// <summary>
    /// 需要达到的条件
    /// </summary>
    public SimpleCondition[] Conditions
    {
        get;
        private set;
    }

    /// <summary>
    /// Writes one@two@three@conditions, the layout Parse reads back, so the conditions text must
    /// not contain '@'.
    /// </summary>
    public override string ToString()
    {
        return string.Format("{0}@{1}@{2}@{3}", this.ScoreOneStar,
                                                this.ScoreTwoStar,
                                                this.ScoreThreeStar,
                                                this.Conditions.ArrayToString());
    }

    /// <summary>
    /// Returns null for null or empty input. Otherwise it needs at least four '@' fields with
    /// integers in the first three, or the indexing or int.Parse throws. For example,
    /// "100@200@300@..." gives thresholds 100, 200 and 300; fields after the fourth are ignored.
    /// </summary>
    public static GameWinCondition Parse(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        string[] strs = str.Split(new char[]{'@'});
        return new GameWinCondition(int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]), strs[3].ParseToSimpleConditionArray());
    }
}
