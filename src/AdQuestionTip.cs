/*
 * Shows a prompt asking the player to watch an ad, with a banner ad on screen while the prompt is
 * open. ShowPlayAdQuestion stores the ad holder and the text, then opens the panel. Show sets the
 * global ad flag and shows the banner, and Close clears the flag and disposes the banner. Watching
 * hides the panel and then plays the reward ad; cancelling only hides it.
 */
using System;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class AdQuestionTip : UIBase
{
    [SerializeField] [BoxGroup("观看广告按钮")] protected Button _lookAdButton;

    [SerializeField] [BoxGroup("取消按钮")] protected Button _cancelButton;

    [SerializeField] [BoxGroup("文本提示")] protected Text _promptText; 
 
    CsjBannerAndReward _currShowBannerAndReward;

    protected override void Register()
    {
        MonoSingle<UIManager>.I.Register(this);
        
        _lookAdButton.onClick.AddListener(ShowReward);
        _cancelButton.onClick.AddListener(HideReward);
    }

    /// <summary>
    /// Call this before the panel opens, because Show and Close read the stored ad holder without a
    /// null check.
    /// </summary>
    public async void ShowPlayAdQuestion(CsjBannerAndReward rewardAndBannerAd,string promptText = null)
    {
      
        
        if (string.IsNullOrEmpty(promptText))
        {
            _promptText.text = "本次操作需要观看广告";
        }
        else
        {
            _promptText.text = promptText;
        }

        _currShowBannerAndReward = rewardAndBannerAd;
        
        await OnShow();
    }

    protected override void Show()
    {
        base.Show();

        GameState.IsShowAd = true;
        
        _currShowBannerAndReward.CsjBannerAd.IsPageShowing = true;
        _currShowBannerAndReward.ShowAd(ShowAdType.Banner);
    }

    protected override void Close()
    {
        base.Close();

        GameState.IsShowAd = false;
        
        _currShowBannerAndReward.CsjBannerAd.IsPageShowing = false;
        _currShowBannerAndReward.DisposeBannerAd();
    }

    async void ShowReward()
    {
        AudioManager.PlayUISfxAudio(UISfxType.ButtonClick);
        // Hiding first runs Close, which disposes the banner before the reward ad starts.
        await OnHide();
        _currShowBannerAndReward?.ShowAd(ShowAdType.Reward);
    }

    async void HideReward()
    {
        AudioManager.PlayUISfxAudio(UISfxType.PageBackEvent);
        await OnHide();
    }
}
