// Stands in for the Google Mobile Ads (AdMob) plugin, namespace GoogleMobileAds.Api: banners and
// interstitials load and show as printed lines. An interstitial shows once per load.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { TopRight }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        readonly int width, height;

        AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return width + "x" + height;
        }
    }

    public class AdRequest
    {
        AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    // A loaded banner is on screen until hidden.
    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;
        bool loaded;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log("Ads: banner " + adUnitId + " (" + size + ", " + position + ") loaded and shown");
        }

        public void Show()
        {
            Debug.Log(loaded ? "Ads: banner " + adUnitId + " shown" : "Ads: banner " + adUnitId + " not loaded, nothing shown");
        }

        public void Hide()
        {
            Debug.Log("Ads: banner " + adUnitId + " hidden");
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // The load completes at once, so IsLoaded is true right after LoadAd; in the real
            // plugin the load runs over the network, and IsLoaded stays false until it finishes or
            // fails.
            loaded = true;
            Debug.Log("Ads: interstitial " + adUnitId + " loaded");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("Ads: interstitial " + adUnitId + " not loaded, nothing shown");
                return;
            }
            loaded = false;
            Debug.Log("Ads: interstitial " + adUnitId + " shown");
        }
    }
}
