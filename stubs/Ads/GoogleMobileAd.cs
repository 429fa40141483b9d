// Stand-in for the Google Mobile Ad plugin, an ad service: Init sets IsInited, a loaded interstitial is
// ready until it is shown, and banners are made with an id and destroyed by it.
using System.Collections.Generic;
using UnityEngine;

public enum GoogleGender { Unknown, Male, Female }
public enum GADBannerSize { BANNER, SMART_BANNER }

public class GoogleMobileAdBanner
{
    public int id;
}

public static class GoogleMobileAd
{
    static int lastBannerId;
    public static readonly List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();

    public static bool IsInited { get; private set; }
    public static bool IsInterstitialReady { get; private set; }

    public static void Init() { IsInited = true; }
    public static void SetGender(GoogleGender gender) { }
    public static void AddKeyword(string keyword) { }
    public static void LoadInterstitialAd() { IsInterstitialReady = IsInited; }
    public static void ShowInterstitialAd() { IsInterstitialReady = false; }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        var banner = new GoogleMobileAdBanner { id = ++lastBannerId };
        banners.Add(banner);
        return banner;
    }

    public static void DestroyBanner(int id) { banners.RemoveAll(b => b.id == id); }
}
