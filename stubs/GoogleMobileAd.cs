// Stand-in for the Google Mobile Ads banner plug-in (GoogleMobileAd, GoogleMobileAdBanner,
// GADBannerSize): no ad is loaded; the banner keeps whether it is shown and where, and prints
// each change.
using System;
using UnityEngine;

public enum GADBannerSize
{
    SMART_BANNER
}

public class GoogleMobileAdBanner
{
    bool showOnLoad = true;
    public bool IsShown;
    public TextAnchor Anchor;

    internal GoogleMobileAdBanner(TextAnchor anchor)
    {
        Anchor = anchor;
    }

    public bool ShowOnLoad
    {
        get { return showOnLoad; }
        set
        {
            showOnLoad = value;
            Console.WriteLine("Banner shows on load: " + value);
        }
    }

    public void Show()
    {
        IsShown = true;
        Console.WriteLine("Banner shown at " + Anchor);
    }

    public void Hide()
    {
        IsShown = false;
        Console.WriteLine("Banner hidden");
    }

    public void SetBannerPosition(TextAnchor anchor)
    {
        Anchor = anchor;
        Console.WriteLine("Banner moved to " + anchor);
    }
}

public static class GoogleMobileAd
{
    public static void Init()
    {
    }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        Console.WriteLine("Banner prepared at " + anchor);
        return new GoogleMobileAdBanner(anchor);
    }
}
