/*
 * Fetches the current time from a web page and parses it into a DateTime, with a timeout enforced
 * in Update. GetTime starts the download coroutine, which sets getBegin so that Update accumulates
 * gettingTime. If the answer is late, Update stops the coroutine and calls the fail callback;
 * otherwise the coroutine clears the flag and calls success or fail. Both callbacks are cleared
 * after either outcome. Awake registers the static Instance and, when the device reports internet
 * access, requests the time with a 30 second limit, filling the static NetReachable and
 * LatestTime.
 */
using System;
using System.Collections;
using UnityEngine;

public class NetTime : MonoBehaviour
{
    [SerializeField]
    GameObject widgetWaitting;

    public static NetTime Instance;//物件

    [SerializeField]
    string url = "http://www.beijing-time.org/time.asp";//时间服务器页面
    /// <summary>
    /// Per-request timeout in seconds; each GetTime call overwrites it, and a timeout resets it to
    /// 3.
    /// </summary>
    float maxGettingTime = 3;//超时时间

    void Awake()
    {
        Instance = this;
        // Without reachability no request is made, and NetReachable stays false.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            NetReachable = false;
        else
            GetTime(OnSuccess, OnFail, 30);
    }

    /// <summary>
    /// 网络是否可到达
    /// </summary>
    public static bool NetReachable = false;
    public static DateTime LatestTime = DateTime.MinValue;

    /// <summary>
    /// 计时起始时间
    /// </summary>
    public static DateTime BaseDate { get { return new DateTime(2014, 1, 1); } }

    public void CheckNetReachablity(OnGetTimeComplete oncomplete)
    {
        StartCoroutine(BeginCheckNetReachablity(oncomplete));
    }
    /// <summary>
    /// Only reports whether the page downloads without an error; the body is not read, and no
    /// timeout applies here.
    /// </summary>
    IEnumerator BeginCheckNetReachablity(OnGetTimeComplete oncomplete)
    {
        WWW www = new WWW(url);
        yield return www;

        string error = www.error;
        if (string.IsNullOrEmpty(error))
        {
            if (oncomplete != null)
                oncomplete(true);
        }
        else
        {
            if (oncomplete != null)
                oncomplete(false);
        }

    }

    /// <summary>
    /// Reports true only if the payload decodes into a table whose versionNum entry parses as a
    /// float; any exception reports false. The stored callback is then cleared, and the waiting
    /// widget is hidden.
    /// </summary>
    static void OnCheckNetReachablityComplete(object o)
    {
        try
        {
            ClientUse.TableParams tp = ClientUse.TableParams.DecodeFromString_noEncypt(o.ToString());
            float versionNum = float.Parse(tp["versionNum"].ToString());
            if (onchecknetreachablitycomplete != null)
                onchecknetreachablitycomplete(true);

        }
        catch (Exception)
        {
            if (onchecknetreachablitycomplete != null)
                onchecknetreachablitycomplete(false);
        }
        onchecknetreachablitycomplete = null;

        if (NetTime.Instance.widgetWaitting)
            NetTime.Instance.widgetWaitting.SetActive(false);
    }

    static OnGetTimeComplete onchecknetreachablitycomplete;

    /// <summary>
    /// 获取时间
    /// </summary>
    /// <param name="callBackSuccess">回调函数，当成功获取时间时被调用</param>
    /// <param name="callBackFail">回调函数，当获取时间失败时被调用</param>
    public void GetTime(GetTimeSuccessCallBack callBackSuccess, GetTimeFailCallBack callBackFail = null, float maxGettingTime = 3)
    {
        // The coroutine runs up to its first yield immediately, so getBegin is already true when
        // this returns. The callbacks are combined with +=, so a second call made before
        // completion adds to the pending ones rather than replacing them.
        getTimeRoutine = GetTime();
        StartCoroutine(getTimeRoutine);

        this.callBackSuccess += callBackSuccess;
        this.callBackFail += callBackFail;
        // The limit is assigned after the coroutine starts, but Update first compares against it
        // on a later frame, so it still applies to this request.
        this.maxGettingTime = maxGettingTime;
    }

    GetTimeSuccessCallBack callBackSuccess;
    GetTimeFailCallBack callBackFail;
    bool getBegin;
    IEnumerator getTimeRoutine;

    float gettingTime = 0;

    public OnGetTimeComplete onGetTimeComplete;
    void OnSuccess(DateTime time)
    {
        NetReachable = true;

        LatestTime = time;

        if (onGetTimeComplete != null)
            onGetTimeComplete(true);
    }

    void OnFail()
    {
        NetReachable = false;

        if (onGetTimeComplete != null)
            onGetTimeComplete(false);
    }

    void Update()
    {
        // While a request is pending, gettingTime grows by frame time; once it reaches
        // maxGettingTime the request ends as a failure.
        if (getBegin)
        {
            //检查是否已经超时
            if (gettingTime < maxGettingTime)
            {
                gettingTime += Time.deltaTime;
            }
            else
            {
                // Stopping the coroutine keeps a late response from firing success or fail after
                // the failure has already been reported.
                if (getTimeRoutine != null)
                    StopCoroutine(getTimeRoutine);
                if (callBackFail != null)
                    callBackFail();

                //重置状态
                getBegin = false;
                gettingTime = 0;
                maxGettingTime = 3;
                callBackSuccess = null;
                callBackFail = null;
            }
        }
    }

    IEnumerator GetTime()
    {
        getBegin = true;

        WWW www = new WWW(url);
        yield return www;
        // The answer is in, so the timeout no longer runs for this request.
        getBegin = false;
        gettingTime = 0;

        if (string.IsNullOrEmpty(www.error))
        {
            string s = www.text;

            // The body is split on ';' with empty pieces dropped, and entries 1 to 3 and 5 to 7
            // are read as the text after '='; entries 0 and 4 are ignored. A piece like k=7 yields
            // 7. A missing entry or a non-numeric value throws inside the coroutine, so neither
            // callback runs and both stay registered.
            string[] ss = s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int year = int.Parse(ss[1].Split(new char[] { '=' })[1]);
            int month = int.Parse(ss[2].Split(new char[] { '=' })[1]);
            int day = int.Parse(ss[3].Split(new char[] { '=' })[1]);

            int hour = int.Parse(ss[5].Split(new char[] { '=' })[1]);
            int minute = int.Parse(ss[6].Split(new char[] { '=' })[1]);
            int second = int.Parse(ss[7].Split(new char[] { '=' })[1]);
            DateTime time = new DateTime(year, month, day, hour, minute, second);

            // The success and fail delegates are cleared together, but only when the callback for
            // this outcome was set.
            if (callBackSuccess != null)
            {
                callBackSuccess(time);

                //重置状态
                callBackSuccess = null;
                callBackFail = null;
            }
        }
        else
        {
            if (callBackFail != null)
            {
                callBackFail();

                //重置状态
                callBackSuccess = null;
                callBackFail = null;
            }
        }
    }
}
