/*
 * Shows a banner and a reward video through one AdNative, and is itself the listener for the
 * video's load and play events. A reward request plays a video that is already held, or starts a
 * load and plays the video when OnRewardVideoAdLoad delivers it. PlayReward takes the video out of
 * _rewardAd, so each video is shown once and the next request loads another. GameState.IsShowAd is
 * raised while a video plays and lowered on close, and a verified reward and the close are passed
 * on to the callback.
 */
using ByteDance.Union;
using UnityEngine;

/// <summary>
/// A banner and a reward video for one prop. The video's verified reward and its close are handed
/// to the callback.
/// </summary>
public class CsjBannerAndReward : IRewardVideoAdListener, IRewardAdInteractionListener
{
    private readonly IGetRewardCallback _callback;
    private readonly AdNative _adNative;
    private readonly AdSlot _rewardSlot;
    private readonly string _name;
    private RewardVideoAd _rewardAd;
    /// <summary>
    /// Set by ShowAd so that a video arriving later plays at once; a LoadAd preload alone leaves it
    /// false, and the video then waits in _rewardAd.
    /// </summary>
    private bool _showWhenLoad;

    public CsjBannerAd CsjBannerAd { get; }

    public CsjBannerAndReward(IGetRewardCallback callback, string bannerId, string rewardId, AdOrientation orientation,
        string name)
    {
        _callback = callback;
        _name = name;
        _adNative = AdSdk.CreateAdNative();
        _rewardSlot = new AdSlot { CodeId = rewardId, Orientation = orientation };
        CsjBannerAd = new CsjBannerAd(_adNative, bannerId, orientation);
    }

    public void ShowAd(ShowAdType showAdType)
    {
        if (showAdType == ShowAdType.Banner || showAdType == ShowAdType.All)
        {
            CsjBannerAd.ShowAd();
        }

        if (showAdType == ShowAdType.Reward || showAdType == ShowAdType.All)
        {
            _showWhenLoad = true;
            if (_rewardAd == null)
                LoadAd();
            else
                PlayReward();
        }
    }

    /// <summary>
    /// 预加载激励视频
    /// </summary>
    public void LoadAd()
    {
        if (_rewardAd == null)
            _adNative.LoadRewardVideoAd(_rewardSlot, this);
    }

    private void PlayReward()
    {
        _showWhenLoad = false;
        RewardVideoAd ad = _rewardAd;
        // With the field cleared, DisposeAllAd no longer reaches the playing video, and the next
        // ShowAd loads a fresh one.
        _rewardAd = null;
        // GameInput refuses swipes while this is true, until OnAdClose clears it.
        GameState.IsShowAd = true;
        ad.SetRewardAdInteractionListener(this);
        ad.ShowRewardVideoAd();
    }

    public void DisposeBannerAd()
    {
        CsjBannerAd.Dispose();
    }

    /// <summary>
    /// Lets the banner and the loaded video go; with reload a new video is loaded ahead.
    /// </summary>
    public void DisposeAllAd(bool reload)
    {
        DisposeBannerAd();
        _rewardAd?.Dispose();
        _rewardAd = null;
        if (reload)
            LoadAd();
    }

    public void OnError(int code, string message)
    {
        Debug.Log($"{_name} reward ad error {code}: {message}");
    }

    public void OnRewardVideoAdLoad(RewardVideoAd ad)
    {
        _rewardAd = ad;
        if (_showWhenLoad)
            PlayReward();
    }

    public void OnAdShow()
    {
    }

    public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
    {
        // The amount and name are not used.
        if (rewardVerify)
            _callback.OnGetReward();
    }

    public void OnAdClose()
    {
        GameState.IsShowAd = false;
        _callback.OnRewardAdClose();
    }
}
