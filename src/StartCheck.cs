/*
 * Runs the start screen's login and FangChenMi checks. Register hooks it into UIManager and the
 * SDK login callbacks. The first Show also registers the FangChenMi callback and blocks input, and
 * later shows restore input. A successful login, or an already logged-in state, hides the login
 * page and runs the FangChenMi check again. A failed check blocks input and shows the prompt, and
 * a passed check hides the prompt.
 */
using System;
using UnityEngine;

public class StartCheck : UIBase, IFangChenMiCallBack,ILoginStateCallBack
{
    private bool _isNotFirstShow;
    [SerializeField] private TaptapLogin taptapLoginUi;
    [SerializeField]
    
    private TaptapAntiPrompt _taptapAntiPrompt;

    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
        MonoSingle<SDKManager>.I.RegisterLoginCallBack(this);
    }

    protected override async void Show()
    {
        base.Show();
        //经过初次注册打开UI的流程
        if (!_isNotFirstShow)
        {
            //第一检查防沉迷,放在启动界面打开之后。启动界面关闭后回调防沉迷方法
            MonoSingle<SDKManager>.I.RegisterFcmCallBack(this);
            // Input stays off after the first show; within this class, only a later Show turns it
            // back on.
            CanvasGroup.interactable = false;
          
            _isNotFirstShow = true;
        }
        else if(!CanvasGroup.interactable)//如果界面不可交互，那么就恢复UI交互
        {
            CanvasGroup.interactable = true;
        }
    }

    /// <summary>
    /// 显示时再次检查
    /// </summary>
    private  async void WhenShowCheck()
    {
        if(!MonoSingle<SDKManager>.I.Channel.IsLogin)
        {
            taptapLoginUi.ShowLoginPage();
        }
        else
        {
            MonoSingle<SDKManager>.I.CheckFangChenMi();
        }
    }

    /// <summary>
    /// 防沉迷通过回调
    /// </summary>
    public async void OnFangChenMiPass()
    {
        if (_taptapAntiPrompt.IsShowing)
        {
            await _taptapAntiPrompt.OnHide();
        }

        Debug.Log("anti is pass");
    }
      
    /// <summary>
    /// 防沉迷未通过回调
    /// </summary>
    public async void OnFangChenMiNotPass()
    {
        // Input is blocked before the prompt opens, so the start screen cannot be used behind it.
        CanvasGroup.interactable = false;
        await _taptapAntiPrompt.OnShow();
    }
    
    //登录成功
    public async void OnLogin()
    {
        if (taptapLoginUi.IsShowing)
        {
            await taptapLoginUi.OnHide();
        }
     
        //重新认证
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
     
        //重新认证
        MonoSingle<SDKManager>.I.CheckFangChenMi(); 
    }
}
