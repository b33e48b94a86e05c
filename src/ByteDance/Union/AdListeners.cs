/*
 * Declares callback interfaces for ads. Each load listener pairs an OnError(code, message) failure
 * path with one success method that carries the loaded ad or list of ads. Interaction and dislike
 * listeners report clicks, shows, dismissals and selections after loading.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public interface IBannerAdInteractionListener
    {
        void OnAdClicked(int type);
        void OnAdShow(int type);
    }

    public interface IBannerAdListener
    {
        void OnError(int code, string message);
        void OnBannerAdLoad(BannerAd ad);
    }

    public interface IDislikeInteractionListener
    {
        void OnSelected(int index, string reason, bool enforce);
        void OnCancel();
        void OnShow();
    }

    public interface IDrawFeedAdListener
    {
        void OnError(int code, string message);
        void OnDrawFeedAdLoad(IList<DrawFeedAd> ads);
    }

    public interface IExpressAdListener
    {
        void OnError(int code, string message);
        /// <summary>
        /// Express loads deliver a concrete List, while the feed and draw feed listeners receive an
        /// IList.
        /// </summary>
        void OnExpressAdLoad(List<ExpressAd> ads);
    }

    public interface IFeedAdListener
    {
        void OnError(int code, string message);
        void OnFeedAdLoad(IList<FeedAd> ads);
    }

    public interface IInteractionAdInteractionListener
    {
        void OnAdClicked();
        void OnAdShow();
        void OnAdDismiss();
        /// <summary>
        /// This member starts with a lowercase letter, unlike the others, so implementations must
        /// match that exact name.
        /// </summary>
        void onAdRemoved();
    }

    public interface IInteractionAdListener
    {
        void OnError(int code, string message);
        void OnInteractionAdLoad(InteractionAd ad);
    }

    public interface INativeAdListener
    {
        void OnError(int code, string message);
        /// <summary>
        /// Passes the raw AndroidJavaObject list along with the wrapped NativeAd, which ties this
        /// callback to Unity's Android bridge types.
        /// </summary>
        void OnNativeAdLoad(AndroidJavaObject list, NativeAd ad);
    }

    public interface ISplashAdListener
    {
        void OnError(int code, string message);
        void OnSplashAdLoad(BUSplashAd ad);
        /// <summary>
        /// This is a third outcome besides error and load, so a splash listener must also handle a
        /// timeout.
        /// </summary>
        void OnTimeout();
    }
}
