using UnityEngine;

/// <summary>
/// The rate and no-ads prompts; no ad network is here, so ads are never available.
/// </summary>
public static class ZenmerexHelper
{
    public static void CheckRate()
    {
        if (PlayerPrefs.GetInt("rated", 0) == 0)
        {
            RateGamePopup.ShowPopup();
        }
    }

    public static void CheckNoAds()
    {
        NoAdsPopup.ShowPopup();
    }

    public static bool ShowAdsNow()
    {
        return false;
    }

    public static void PreloadFullScreenAd()
    {
        Debug.Log("No ads to preload");
    }

    public static void ShowFullscreenAd(float delay)
    {
        Debug.Log("No ads to show");
    }
}
