// Stand-in for the ad SDK's ad classes that src/ByteDance/Union names and this game never loads.
namespace ByteDance.Union
{
    public sealed class DrawFeedAd
    {
    }

    public sealed class ExpressAd
    {
    }

    public sealed class FeedAd
    {
    }

    public sealed class InteractionAd
    {
    }

    public sealed class NativeAd
    {
    }

    public sealed class BUSplashAd
    {
    }

    /// <summary>Carries a dislike listener to the Java side, which is not here.</summary>
    public sealed class DislikeInteractionCallback
    {
        public DislikeInteractionCallback(IDislikeInteractionListener listener)
        {
        }
    }
}
