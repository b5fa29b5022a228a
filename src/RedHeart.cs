/*
 * Tracks a regenerating heart count capped by a maximum, persisting the count, the cap, the last
 * increase time and the remaining seconds in PlayerPrefs. While the count is below the cap, Update
 * counts the timer down and adds a heart when it runs out. On start and on resume, NetTime
 * supplies the current time so that hearts earned while away are granted from the stored last
 * increase time. If that request fails, the saved remaining seconds are used instead. The Count
 * and timer setters also refresh the on-screen labels.
 */
using System;
using UnityEngine;

public class RedHeart : MonoBehaviour
{

    const string RedHeartCountKey = "RedHeatCount";
    const string MaxHeartCountKey = "MaxHeartCount";
    const string LastIncreaseTimeKey = "LastIncreaseTime";
    const string LastTimeLeftKey = "LastTimeLeft";

    static RedHeart instance;
    public static RedHeart Instance { get { return instance; } }

    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 增加一个红心的时间，单位为秒
    /// </summary>
    [SerializeField]
    int intervalOfIncrease;

    [SerializeField]
    UILabel labelCount;
    [SerializeField]
    UILabel labelTimeLeft;

    int count;
    public int Count
    {
        get
        {
            return count;
        }

        private set
        {
            // Values outside 0 to maxCount throw rather than clamp, so Deduct at zero and BuyOne
            // at the cap raise an exception.
            if (value < 0)
                throw new System.Exception("红心数量不能小于0！");
            if (value > maxCount)
                throw new System.Exception("红心数量不能超出上限！");

            count = value;
            if (labelCount)
                labelCount.text = value.ToString();
            PlayerPrefs.SetInt(RedHeartCountKey, value);
        }
    }

    int maxCount;
    public int MaxCount
    {
        get
        {
            return maxCount;
        }

        private set
        {
            maxCount = value;
            PlayerPrefs.SetInt(MaxHeartCountKey, value);
        }
    }


    /// <summary>
    /// Stored as DateTime text; a missing or unparsable value reads as DateTime.MinValue, which
    /// Init treats as never set.
    /// </summary>
    System.DateTime lastIncreaseTime { get { System.DateTime dt = DateTime.MinValue; DateTime.TryParse(PlayerPrefs.GetString(LastIncreaseTimeKey), out dt); return dt; } set { PlayerPrefs.SetString(LastIncreaseTimeKey, value.ToString()); } }

    /// <summary>
    /// Saved in whole seconds with the fraction dropped; it defaults to one full interval.
    /// </summary>
    float lastTimeLeft { get { return PlayerPrefs.GetInt(LastTimeLeftKey, intervalOfIncrease); } set { PlayerPrefs.SetInt(LastTimeLeftKey, (int)value); } }

    float _redHeartTimer;
    float redHeartTimer
    {
        get
        {
            return _redHeartTimer;
        }
        set
        {
            if (count == maxCount)
            {
                if (labelTimeLeft)
                    labelTimeLeft.text = "红心已满";
            }
            else
            {
                // The label is rewritten only when the whole-second value changes, formatted as
                // minutes:seconds; for example, 125.4 shows 02:05.
                if ((int)value != (int)_redHeartTimer)
                {
                    if (labelTimeLeft)
                        labelTimeLeft.text = ((int)(value / 60)).ToString("00") + ":" + ((int)(value % 60)).ToString("00");
                }
            }
            _redHeartTimer = value;
        }
    }

    //扣除一个红心
    public void Deduct()
    {
        // Losing a heart from a full stock starts regeneration, so the current time is recorded as
        // the reference for elapsed-time catch-up.
        if (count == maxCount)
            RecordTime();
        Count--;

    }

    //内购一个红心
    public void BuyOne()
    {
        Count++;
    }

    //提升上限
    public void UpLimit()
    {
        // The cap rises by 5, the count refills to the new cap, and the interval restarts.
        MaxCount += 5;
        Count = maxCount;

        redHeartTimer = intervalOfIncrease;

    }

    //增加一个红心
    void Increase()
    {
        Count++;

        RecordTime();

        redHeartTimer = intervalOfIncrease;
    }

    void RecordTime()
    {
        NetTime.Instance.GetTime(OnRecordSuccess, OnRecordFail);
    }

    void OnRecordSuccess(DateTime time)
    {
        lastIncreaseTime = time;
    }

    void OnRecordFail()
    {
        // The local clock replaces the stored time only if it is later, so a failed request never
        // moves the reference backward.
        if (DateTime.Now > lastIncreaseTime)
            lastIncreaseTime = DateTime.Now;
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// Runs at Start and again on every resume from pause.
    /// </summary>
    void Init()
    {
        if (lastIncreaseTime == System.DateTime.MinValue)
            lastIncreaseTime = System.DateTime.Now;

        //先以本地数据初始化红心数
        MaxCount = PlayerPrefs.GetInt(MaxHeartCountKey, 5);
        Count = PlayerPrefs.GetInt(RedHeartCountKey, 5);
        redHeartTimer = intervalOfIncrease;

        NetTime.Instance.GetTime(OnGetTimeSuccess, OnGetTimeFail);
    }

    void Update()
    {
        // At the cap the timer is frozen; it only ticks while the count is below it.
        if (count < maxCount)
        {
            if (redHeartTimer > 0)
                redHeartTimer -= RealTime.deltaTime;
            else
            {
                Increase();
            }
        }
    }

    bool onceCreat = true;
    void OnApplicationPause(bool paused)
    {
        // The first pause callback is skipped. After that, resuming reruns Init for catch-up, and
        // pausing saves the remaining seconds for the fail path.
        if (onceCreat)
        { onceCreat = false; return; }
        if (paused == false)
            Init();
        else
            lastTimeLeft = redHeartTimer;
    }

    void OnApplicationQuit()
    {
        lastTimeLeft = redHeartTimer;
    }

    void OnGetTimeSuccess(DateTime time)
    {
        // Example with a 300 second interval, cap 5 and count 2: 700 elapsed seconds is under the
        // 900 needed to fill, so add is 2, the count becomes 4 and the timer is set to 300 - 100 =
        // 200.
        TimeSpan ts = time - lastIncreaseTime;
        double elapsedSeconds = ts.TotalSeconds;
        if (count < maxCount)
        {
            if (elapsedSeconds >= (maxCount - count) * intervalOfIncrease)
            {
                Count = maxCount;
                lastIncreaseTime = time;
            }
            else
            {
                int add = (int)(elapsedSeconds / intervalOfIncrease);
                if (add > 0)
                {
                    Count += add;
                    lastIncreaseTime = time;
                }

                redHeartTimer = intervalOfIncrease - (float)(elapsedSeconds % intervalOfIncrease);
            }
        }
    }

    void OnGetTimeFail()
    {
        // Without a server time, regeneration resumes from the seconds saved at the last pause or
        // quit.
        redHeartTimer = lastTimeLeft;
    }


}
