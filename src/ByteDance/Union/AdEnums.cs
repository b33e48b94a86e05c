/*
 * Declares enums for ad load mode, screen orientation, ad slot kind, download prompt behavior and
 * splash button style, each member with an explicit integer value.
 */
namespace ByteDance.Union
{
    public enum AdLoadType
    {
        /// <summary>
        /// Unknown is -1, outside the positive values used by the other two members.
        /// </summary>
        Unknown = -1,
        PreLoad = 1,
        Load = 3,
    }

    public enum AdOrientation
    {
        Vertical = 0,
        Horizontal = 1,
    }

    public enum AdSlotType
    {
        Banner = 0,
        InteractionAd = 1,
        Splash = 2,
        CachedSplash = 3,
        Feed = 4,
        RewardVideo = 5,
        FullScreenVideo = 6,
        DrawFeed = 7,
    }

    public enum DownloadType
    {
        DownloadTypeNoPopup = 0,
        DownloadTypePopup = 1,
    }

    public enum SplashButtonType
    {
        FullScreen = 1,
        DownloadBar = 2,
    }
}
