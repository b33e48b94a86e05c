/*
 * Drives the login page, where the login button is enabled only while the agreement box is ticked.
 * ShowLoginPage always opens the page with the box unticked. Register binds the buttons, the two
 * policy links and the version label, and the login button hands off to the SDK channel. OnLogin
 * hides the page, while OnLoginFail and OnLogout bring it back.
 */
using System;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class TaptapLogin : UIBase
{
    [SerializeField] [BoxGroup("勾选图片素材")]
    Sprite _selectSprite;

    [SerializeField] [BoxGroup("勾选图片素材")]
    Sprite _unSelectSprite;

    [SerializeField] [BoxGroup("同意协议图标")]
    Image _agreeToggleImage;

    [SerializeField] [BoxGroup("登录按钮")] Button _tapLoginButton;

    [SerializeField] [BoxGroup("同意协议按钮")]
    Button _agreeProtocolButton;

    [SerializeField] [BoxGroup("版本号")] Text _versionText;

    [SerializeField] [BoxGroup("服务条款")]
    private Button _fuwuPrivacy;

    [SerializeField] [BoxGroup("隐私协议")]
    private Button _privatePrivacy;

    private bool _isAgree;

    protected override void Register()
    {
        // 注册到UI管理器
        MonoSingle<UIManager>.I.Register(this);
        // 向服务器登录
        _tapLoginButton.onClick.AddListener(Login);
        // 同意协议点击
        _agreeProtocolButton.onClick.AddListener(AgreeUserProtocol);
        
        _versionText.text = ApplicationConst.AppVersion;
        
        //服务隐私条款
        _fuwuPrivacy.onClick.AddListener(OpenPrivacyWeb);
        //隐私协议
        _privatePrivacy.onClick.AddListener(OpenUserPrivacy);
    }

    public async void ShowLoginPage()
    {
        _isAgree = false;
        // Resetting here also disables the login button, so the player must agree again each time
        // the page is opened this way.
        SwitchAgreeIcon(_isAgree);
        
        await OnShow();
    }

    private void Login()
    {
        MonoSingle<SDKManager>.I.Channel.OnLogin();
    }

    void OpenPrivacyWeb()
    {
        // Opens the policy page through the platform's URL handler.
        Application.OpenURL("http://studio.example/other/Privacy_Policy.html");
    }

    void OpenUserPrivacy()
    {
        Application.OpenURL("http://studio.example/other/User_Agreement.html");
    }

    /// <summary>
    /// Flips the agreement flag on each press and updates the icon and the login button to match.
    /// </summary>
    private void AgreeUserProtocol()
    {
        if (_isAgree)
        {
            _isAgree = false;
            SwitchAgreeIcon(_isAgree);
        }
        else
        {
            _isAgree = true;
            SwitchAgreeIcon(_isAgree);
        }
    }

    private void SwitchAgreeIcon(bool isAgree)
    {
        if (isAgree)
        {
            _agreeToggleImage.sprite = _selectSprite;
            _tapLoginButton.interactable = true;
        }
        else
        {
            _agreeToggleImage.sprite = _unSelectSprite;
            _tapLoginButton.interactable = false;
        }
    }

    public async void OnLogin()
    {
        await OnHide();
    }

    /// <summary>
    /// 登陆失败执行
    /// </summary>
    public async void OnLoginFail()
    {
        // The page is shown only when hidden, so repeated failures do not reopen a page that is
        // already open.
        if (!IsShowing)
        {
            await OnShow();
        }
    }

    public async void OnLogout()
    {
        await OnShow();
    }
}
