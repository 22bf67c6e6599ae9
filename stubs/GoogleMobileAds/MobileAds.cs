// Stand-in for the mobile ads service's client: the request, size, event argument, banner and
// interstitial types that the plug-in's files and AdmobAdManager use. An ad loads only while the
// network is reachable; showing an interstitial closes it at once. It is compiled with the game,
// beside the plug-in's own files.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public abstract class Ad
    {
        protected Ad(string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        public string AdUnitId { get; private set; }

        protected bool Loaded { get; set; }

        public void LoadAd(AdRequest request)
        {
            Loaded = Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId)
        {
        }

        public void Show()
        {
            Debug.Log(Loaded ? "[ads] banner shown" : "[ads] banner not loaded");
        }

        public void Hide()
        {
            Debug.Log("[ads] banner hidden");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdClosed;

        public bool IsLoaded()
        {
            return Loaded;
        }

        public void Show()
        {
            if (!Loaded)
            {
                return;
            }
            Loaded = false;
            Debug.Log("[ads] interstitial shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
