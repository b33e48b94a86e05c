/*
 * Wraps the TapTap login and anti-addiction calls and reports each outcome to the SDKManager that
 * created it. Both async methods return at once, and the manager hears the result only after the
 * awaited SDK call finishes.
 */
using TapTap;
using UnityEngine;

/// <summary>
/// The TapTap channel: sign-in and the anti-addiction check, with results handed to SDKManager.
/// </summary>
public class TaptapChannel : ISDK
{
    private readonly SDKManager _manager;

    public bool IsLogin => TapLogin.CurrentAccount != null;

    public TaptapChannel(SDKManager manager)
    {
        _manager = manager;
    }

    public void OnInit()
    {
        Debug.Log("taptap channel init, logged in: " + IsLogin);
    }

    public async void OnFangChenMiCheck()
    {
        _manager.OnFangChenMiResult(await AntiAddiction.Check(TapLogin.CurrentAccount));
    }

    public void OnApplicationQuit()
    {
        Debug.Log("taptap channel quit");
    }

    public async void OnLogin()
    {
        await TapLogin.Login();
        // Reached only after Login completes without throwing, so listeners see the success after
        // OnLogin has already returned.
        _manager.OnLoginResult(true);
    }

    public void OnLoginFail()
    {
        _manager.OnLoginResult(false);
    }

    public void OnLogout()
    {
        TapLogin.Logout();
        _manager.OnLogoutResult();
    }
}
