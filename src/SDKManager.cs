/*
 * Creates the channel object, starts the ad SDK, and passes the channel's login, logout and
 * anti-addiction results on to every registered callback, in the order they were registered.
 * InitSdk must run before CheckFangChenMi, because Channel is null until then and the call would
 * throw. TaptapChannel reports back to this same instance through OnLoginResult, OnLogoutResult
 * and OnFangChenMiResult.
 */
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;

/// <summary>
/// Starts the channel SDK and the ad SDK, and hands the channel's sign-in and anti-addiction
/// results to the registered callbacks.
/// </summary>
public class SDKManager : MonoSingle<SDKManager>
{
    /// <summary>
    /// Set to true as soon as the ad SDK's Init call returns, without checking the outcome of
    /// either SDK; nothing here sets it back to false.
    /// </summary>
    public bool InitingSdkSuccess;

    public TaptapChannel Channel { get; private set; }

    #region AdSlot -----
    public string StepBackBanner => "945000001";
    public string StepBackReward => "945000002";
    public string DestroyBanner => "945000003";
    public string DestroyReward => "945000004";
    private const string AdAppId = "5272457";
    #endregion

    private readonly List<ILoginStateCallBack> _loginCallBacks = new List<ILoginStateCallBack>();
    private readonly List<IFangChenMiCallBack> _fcmCallBacks = new List<IFangChenMiCallBack>();

    public void RegisterLoginCallBack(ILoginStateCallBack callBack)
    {
        // Duplicates are not filtered, so a callback registered twice is notified twice, and there
        // is no way to remove one.
        _loginCallBacks.Add(callBack);
    }

    public void RegisterFcmCallBack(IFangChenMiCallBack callBack)
    {
        _fcmCallBacks.Add(callBack);
    }

    public void InitSdk()
    {
        Channel = new TaptapChannel(this);
        Channel.OnInit();
        AdSdk.Init(AdAppId);
        InitingSdkSuccess = true;
    }

    public void CheckFangChenMi()
    {
        Channel.OnFangChenMiCheck();
    }

    public void OnLoginResult(bool success)
    {
        _loginCallBacks.ForEach(callBack =>
        {
            if (success) callBack.OnLogin();
            else callBack.OnLoginFail();
        });
    }

    public void OnLogoutResult()
    {
        _loginCallBacks.ForEach(callBack => callBack.OnLogout());
    }

    public void OnFangChenMiResult(bool pass)
    {
        _fcmCallBacks.ForEach(callBack =>
        {
            if (pass) callBack.OnFangChenMiPass();
            else callBack.OnFangChenMiNotPass();
        });
    }

    private void OnApplicationQuit()
    {
        Channel?.OnApplicationQuit();
    }
}
