/*
 * Declares contracts for SDK lifecycle, login state, FangChenMi checks and ad page callbacks.
 */
using ByteDance.Union;
using UnityEngine;

public interface ISDK
{
    void OnInit();

    void OnFangChenMiCheck();

    void OnApplicationQuit();
    
    void OnLogin();
    void OnLoginFail();
    void OnLogout();
}

public interface ILoginStateCallBack
{
    void OnLogin();
    void OnLoginFail();

    void OnLogout();

    void OnLogged();
}
public interface IFangChenMiCallBack
{
    void OnFangChenMiPass();
    void OnFangChenMiNotPass();
}
public interface IRewardAndBannerAdPage
{
    string OnGetPromptContent();
    /// <summary>
    /// Lets a page supply the CsjBannerAndReward instance used for its ads.
    /// </summary>
    CsjBannerAndReward OnGetAdInstance();
}
public interface IGetRewardCallback
{
    void OnGetReward();
    /// <summary>
    /// A close is reported separately from OnGetReward.
    /// </summary>
    void OnRewardAdClose();
}
