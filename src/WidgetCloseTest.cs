/*
 * Checks an activation code typed into the input field and sends it to the service for
 * verification, showing a loading indicator meanwhile. The service callback starts a coroutine
 * that keeps the indicator up for at least one second in total, then clears the verifying state
 * and maps the integer result to a message. Update and the coroutine share isVerifying and
 * timeVerifying to measure how long the request has been pending.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class WidgetCloseTest : WidgetWindowBase
{
    public const string closedTestCodeKey = "ClosedTestCodeKey";

    [SerializeField]
    UIInput input;

    /// <summary>
    /// While set, Update adds frame time to timeVerifying; both are reset once the reply has been
    /// handled.
    /// </summary>
    bool isVerifying = false;
    float timeVerifying = 0;

    public void ActiveGame()
    {
        string code = input.value;

        // Empty input is rejected first; otherwise the code must be exactly 16 characters, each an
        // ASCII digit.
        if (string.IsNullOrEmpty(code))
        {
            ContainerWidgets.Instance.CenterMessage("请输入激活码先！", 1f);
        }
        else if (code.Length != 16 || !IsNumber(code))
        {
            ContainerWidgets.Instance.CenterMessage("激活码错误！", 1f);
        }
        else
        {
            MyService.Instance.UseGiftCodeAsyc(UseSeccess, code, false, "moyoomizhen", 10f);
            AsyncLoading.Instance.Show("正在验证激活码...");
            isVerifying = true;
        }
    }

    void Update()
    {
        if (isVerifying)
        {
            timeVerifying += Time.deltaTime;
        }
    }

    void UseSeccess(object o)
    {
        StartCoroutine(UseSeccessCoroutine(o));
    }

    IEnumerator UseSeccessCoroutine(object o)
    {
        // Pads the wait to one second, e.g. a reply after 0.3 s waits another 0.7 s before hiding
        // the indicator.
        if (timeVerifying < 1)
        {
            yield return new WaitForSeconds(1f - timeVerifying);
        }

        isVerifying = false;
        timeVerifying = 0;

        AsyncLoading.Instance.Hide();
        // The result is unboxed as an int; -1 and any unlisted value show the same connection
        // failure message.
        switch ((int)o)
        {
            case -1://连接超时
                ContainerWidgets.Instance.CenterMessage("连接服务器失败了，请稍后再试！", 1f);
                break;
            case 0://验证通过
                Hide();
                ContainerWidgets.Instance.CenterMessageWithMask("恭喜你获得《魔鱼迷阵》封测资格，游戏愉快！", 1f);
                PlayerPrefs.SetInt(closedTestCodeKey, int.Parse(input.value));
                break;
            case 1://该激活码已被使用
                ContainerWidgets.Instance.CenterMessage("该激活码已被使用，请重新输入！", 1f);
                break;
            case 2://该激活码不存在
                ContainerWidgets.Instance.CenterMessage("该激活码不存在，请重新输入！", 1f);
                break;
            case 3://该激活码不能在游戏中使用
                ContainerWidgets.Instance.CenterMessage("该激活码不能在[dd5533]《魔鱼迷阵》[-]中使用，请重新输入！", 1f);
                break;
            default://未定义
                ContainerWidgets.Instance.CenterMessage("连接服务器失败了，请稍后再试！", 1f);
                break;
        }
    }

    /// <summary>
    /// Accepts only '0' to '9'; an empty string returns true, but ActiveGame rejects empty input
    /// before calling this.
    /// </summary>
    bool IsNumber(string str)
    {
        foreach (char c in str)
        {
            int n = (int)c;
            if (n < '0' || n > '9') return false;
        }
        return true;
    }
}
