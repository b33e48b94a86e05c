// Stand-in for the ad SDK's loading and showing calls that CsjBannerAndReward makes. A plain
// stand-in: an ad loads at once; a reward video plays for a few seconds of game time, verifies
// its reward, then closes. Compiled with the game, beside src/ByteDance/Union's listener types.
using System.Threading.Tasks;
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class AdSlot
    {
        public string CodeId;
        public AdOrientation Orientation;
    }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
        void OnAdClose();
    }

    public static class AdSdk
    {
        public static void Init(string appId) => Debug.Log("ad sdk init: " + appId);

        public static AdNative CreateAdNative() => new AdNative();
    }

    public sealed class AdNative
    {
        internal AdNative()
        {
        }

        public void LoadBannerAd(AdSlot slot, IBannerAdListener listener)
        {
            Debug.Log("banner ad loaded: " + slot.CodeId);
            // Calls the listener at once, before returning, and never reports an error; the real
            // SDK loads over the network and answers later.
            listener.OnBannerAdLoad(new BannerAd(slot));
        }

        public void LoadRewardVideoAd(AdSlot slot, IRewardVideoAdListener listener)
        {
            Debug.Log("reward video loaded: " + slot.CodeId);
            listener.OnRewardVideoAdLoad(new RewardVideoAd(slot));
        }
    }

    public sealed class BannerAd
    {
        private readonly AdSlot _slot;

        internal BannerAd(AdSlot slot) => _slot = slot;

        public void ShowBannerAd() => Debug.Log("banner ad shown: " + _slot.CodeId);

        public void Dispose() => Debug.Log("banner ad disposed: " + _slot.CodeId);
    }

    public sealed class RewardVideoAd
    {
        public const float PlaySeconds = 3;
        private readonly AdSlot _slot;
        private IRewardAdInteractionListener _listener;

        internal RewardVideoAd(AdSlot slot) => _slot = slot;

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) => _listener = listener;

        public async void ShowRewardVideoAd()
        {
            Debug.Log("reward video plays: " + _slot.CodeId);
            _listener.OnAdShow();
            float end = Time.time + PlaySeconds;
            while (Time.time < end)
            {
                await Task.Yield();
            }
            // Always verifies, with amount 1; a real reward ad can be closed early without
            // verifying.
            _listener.OnRewardVerify(true, 1, "prop");
            Debug.Log("reward video closes: " + _slot.CodeId);
            _listener.OnAdClose();
        }

        public void Dispose() => Debug.Log("reward video disposed: " + _slot.CodeId);
    }
}
