/*
 * Runs app startup as one coroutine that waits on a flag or task for each stage, in a fixed order.
 * The stages are: logo end, load page shown, two Android permission requests, hot update, event
 * data, SDK init, login and anti-addiction check, save load, player data, and scene load. Once the
 * scene has loaded, the load page is hidden. Java-side and SDK callbacks reach this object through
 * the permission methods and the login and anti-addiction interfaces, which set the flags the
 * coroutine waits on. LoadPrompt reports the text of each stage.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Networking;
using Random = UnityEngine.Random;

public class StartInitSequence : MonoSingle<StartInitSequence>,IFangChenMiCallBack,ILoginStateCallBack
{
    [SerializeField, BoxGroup("加载页面")]
    private InitLoadPage hotInitLoadPage;

    [SerializeField, BoxGroup("加载页总开关")]
    private GameObject loadPage;
    [SerializeField, BoxGroup("Taptap登录")]
    private TaptapLogin taptapLoginUi;
    
    [SerializeField, BoxGroup("Taptap防沉迷")]
    private TaptapAntiPrompt _taptapAntiPrompt;
    
    [SerializeField, BoxGroup("Taptap防沉迷")]
    private ISequenceStep _currStep;
    
    private WaitForSeconds _waitForSeconds = new WaitForSeconds(1);
    /// <summary>
    /// Invoked without a null check, so a handler must be assigned before the first stage prompt.
    /// </summary>
    public static Action<string> LoadPrompt;

    private bool _antiIsPass;
    private bool _checkReadPermission;
    private bool _checkLocalPermission;

    /// <summary>
    /// Sets the flag the coroutine waits on after calling onCheckWriteRequest.
    /// </summary>
    public void CheckSelfReadPermissionEnd()
    {
        _checkReadPermission = true;
    }
    public void CheckSelfLocalPermissionEnd()
    {
        _checkLocalPermission = true;
    }
    void Start()
    {
        // Registered before the coroutine starts, so the SDK's login and anti-addiction callbacks
        // reach this object.
        MonoSingle<SDKManager>.I.RegisterLoginCallBack(this);
        MonoSingle<SDKManager>.I.RegisterFcmCallBack(this);
        StartCoroutine(InitSomething());
    }

    IEnumerator StepInterval()
    {
        yield return _waitForSeconds;
    }

    IEnumerator InitSomething()
    {
        //等待logo完成
        yield return new WaitUntil(() => GameState.PlayLogoEnd);
        
        //加载页显示
        var hotShow = hotInitLoadPage.OnShow();
        yield return new WaitUntil(()=>hotShow.IsCompleted);
        
        // Reset before the Java calls, so a true left from an earlier run cannot skip the waits.
        _checkReadPermission = false;
        _checkLocalPermission = false;
        
        LoadPrompt("检查应用权限");
        // Gets the current Android activity through UnityPlayer and asks it for permissions one at
        // a time. The write request finishes before the local request starts.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("onCheckWriteRequest");
        yield return new WaitUntil(()=>_checkReadPermission);
        jo.Call("onCheckLocalRequest");
        yield return new WaitUntil(()=>_checkLocalPermission);
        //热更
        LoadPrompt("检查更新");
        // Reset before the update check so the wait reflects this run only.
        GameState.HotUpdateEnd = false;
        hotInitLoadPage.StartCheckUpdate();
        yield return new WaitUntil(()=>GameState.HotUpdateEnd);
        
        //加载游戏文件
        LoadPrompt("加载游戏文件");
        yield return MonoSingle<LoadAllData>.I.LoadEventData();
        yield return StepInterval();
        // Both flags are reset before InitSdk. _antiIsPass only becomes true in OnFangChenMiPass.
        _antiIsPass = false;
        MonoSingle<SDKManager>.I.InitingSdkSuccess = false;
        MonoSingle<SDKManager>.I.InitSdk();
        yield return new WaitUntil(()=>MonoSingle<SDKManager>.I.InitingSdkSuccess);
        
        //防沉迷检查
        LoadPrompt("防沉迷检查");

        // Starts either the login page or the anti-addiction check, and the wait below holds until
        // a pass arrives.
        WhenShowCheck();
        yield return new WaitUntil(()=>_antiIsPass);
        
        //载入存档
        LoadPrompt("读取本地存档");
        TKDataManager.Instance.OnSingleCreate();
        yield return StepInterval();
        
        //处理存档
        LoadPrompt("初始化玩家数据");
        RuntimePlayerManager.Instance.UpdateTask();
        yield return StepInterval();
        
        //加载场景
        LoadPrompt("加载游戏场景");
        yield return MonoSingle<SceneLoad>.I.LoadGameScene();
        
        //隐藏加载页
        var loadHide = hotInitLoadPage.OnHide();
        yield return new WaitUntil(()=>loadHide.IsCompleted);
        // Only after the load page has finished hiding are the UI camera and the load page root
        // turned off.
        MonoSingle<SceneLoad>.I.SetUICamer(false);
        loadPage.SetActive(false);
    }

    /// <summary>
    /// Hides the anti-addiction prompt if it is up, then releases the startup wait.
    /// </summary>
    public async void OnFangChenMiPass()
    {
        if (_taptapAntiPrompt.IsShowing)
        {
            await _taptapAntiPrompt.OnHide();
        }
        _antiIsPass = true;
        Debug.Log("anti is pass");
    }

    /// <summary>
    /// Re-shows the prompt and leaves _antiIsPass false, so startup stays blocked.
    /// </summary>
    public async void OnFangChenMiNotPass()
    {
        Debug.Log("taptap anit not pass re show");
        await _taptapAntiPrompt.OnShow();
    }

    /// <summary>
    /// OnLogin and OnLogged both close the login page if it is open, then begin the anti-addiction
    /// check.
    /// </summary>
    public async void OnLogin()
    {
        if (taptapLoginUi.IsShowing)
        {
             await taptapLoginUi.OnHide();
        }
        MonoSingle<SDKManager>.I.CheckFangChenMi();
    }

    public void OnLoginFail()
    {
    }

    public void OnLogout()
    {
    }

    public async void OnLogged()
    {
        if (taptapLoginUi.IsShowing)
        {
            await taptapLoginUi.OnHide();
        }
        MonoSingle<SDKManager>.I.CheckFangChenMi(); 
    }

    /// <summary>
    /// When already logged in, the login page is skipped and the check starts directly.
    /// </summary>
    async void WhenShowCheck()
    {
        if (!MonoSingle<SDKManager>.I.Channel.IsLogin)
        {
            taptapLoginUi.ShowLoginPage();
        }
        else
        {
            MonoSingle<SDKManager>.I.CheckFangChenMi();
        }
    }
}
