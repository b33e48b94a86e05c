/*
 * No-network prompt with a recheck button. When the check finds a connection, it awaits its own
 * hiding and then calls the single registered callback.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NetPrompt : UIBase
{
    [SerializeField] private Button _reCheckButton;

    private Action _connectCallback;
    
    public void RegisterNetWorkConnect(Action callback)
    {
        // Replaces any earlier callback.
        _connectCallback = callback;
    }
    
    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
        
        _reCheckButton.onClick.AddListener(ReCheckNet);
    }

    private async void ReCheckNet()
    {
        // If still offline, the prompt stays shown and nothing happens.
        if (NetworkTool.CheckNetState() != NetState.None)
        {
            await OnHide();
            _connectCallback?.Invoke();
        }
    }
}
