/*
 * Registers the channel name with the device's unique identifier once per install: Awake reads a
 * saved flag, Start submits only while it is 0, and the callback saves 1 after a result code of 0,
 * so any other result leads to a new attempt on the next launch.
 */
using UnityEngine;
using System;

public class ChannelManager : MonoBehaviour
{
    private const string HasRegedChannelKey = "HasRegedChannel";
    [SerializeField]
    private string ChannelName = "studio.example";
    private int hasReged;

    void Awake()
    {
        hasReged = PlayerPrefs.GetInt(HasRegedChannelKey, 0);
    }

    void Start()
    {
        if (hasReged == 0)
        {
            AsyncChannelReg(ChannelName, SystemInfo.deviceUniqueIdentifier, new MyService.delegate_callBack(OnCallBack));
        }
    }
    private void OnCallBack(object o)
    {
        int resultCode = Convert.ToInt32(o);//Convert.ToInt32(o)可以传出来类型异常主要取决于返回值是否能被ToInt32转换
        if (resultCode == 0)
        {
            hasReged = 1;
            PlayerPrefs.SetInt(HasRegedChannelKey, 1);
        }
    }

    private void AsyncChannelReg(string channel, string identifier, MyService.delegate_callBack callback)
    {
        MyService.Instance.SubmitChannelAsyc(channel, identifier, callback, 5f);
    }
}
