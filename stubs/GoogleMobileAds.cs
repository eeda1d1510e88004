// Stand-in for the AdMob SDK (GoogleMobileAds.Api): a load completes half a second later, and fails with a message when the ad unit id is empty; nothing is shown but printed lines.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        internal const float LoadTime = 0.5f;

        public static void Initialize(string appId) => Engine.Say("AdMob initialised with " + appId);
    }

    public class AdRequest
    {
        public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();

        public override string ToString() => string.Join(" ", Extras.Select(e => e.Key + "=" + e.Value));

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.Extras[key] = value;
                return this;
            }

            public AdRequest Build() => request;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(), MediumRectangle = new AdSize();
    }

    public enum AdPosition { Top, TopRight }

    public class InterstitialAd
    {
        readonly string id;
        bool loaded;

        public InterstitialAd(string adUnitId) { id = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            Engine.Say("AdMob interstitial " + id + " requested " + request);
            Engine.Later(MobileAds.LoadTime, () => loaded = id != "");
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            Engine.Say("AdMob interstitial " + id + " shown");
            loaded = false;
        }
    }

    public class BannerView
    {
        readonly string id;
        bool shown, destroyed;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { id = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            Engine.Say("AdMob banner " + id + " requested " + request);
            Engine.Later(MobileAds.LoadTime, () =>
            {
                if (destroyed) return;
                if (id == "")
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
                    return;
                }
                Show();
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Show() => Set(true);
        public void Hide() => Set(false);

        public void Destroy()
        {
            Hide();
            destroyed = true;
        }

        void Set(bool value)
        {
            if (shown != value) Engine.Say("AdMob banner " + id + (value ? " shown" : " hidden"));
            shown = value;
        }
    }
}
