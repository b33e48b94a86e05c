using ByteDance.Union;
using UnityEngine;

/// <summary>
/// A banner ad on its page; a banner that loads after its page has closed is not shown.
/// </summary>
public class CsjBannerAd : IBannerAdListener
{
    private readonly AdNative _adNative;
    private readonly AdSlot _slot;
    private BannerAd _bannerAd;

    public bool IsPageShowing { get; set; }

    public CsjBannerAd(AdNative adNative, string codeId, AdOrientation orientation)
    {
        _adNative = adNative;
        _slot = new AdSlot { CodeId = codeId, Orientation = orientation };
    }

    public void ShowAd()
    {
        _adNative.LoadBannerAd(_slot, this);
    }

    public void OnBannerAdLoad(BannerAd ad)
    {
        Dispose();
        if (!IsPageShowing)
        {
            ad.Dispose();
            return;
        }

        _bannerAd = ad;
        _bannerAd.ShowBannerAd();
    }

    public void OnError(int code, string message)
    {
        Debug.Log($"banner ad error {code}: {message}");
    }

    public void Dispose()
    {
        _bannerAd?.Dispose();
        _bannerAd = null;
    }
}
