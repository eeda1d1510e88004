/*
 * Checks the persistent ad manager by counting the log lines it causes: each test loads a scene
 * from a clean state, calls the manager or menu, advances simulated time, and matches text with
 * Said. Said counts substrings, so a short text matches every line containing it, whatever
 * follows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

public class AdsTests
{
    AdsManager Ads => Get<AdsManager>("Ads");

    [Fact]
    public void OneManagerStaysAcrossScenes()
    {
        Load(0);
        var first = AdsManager.instance;
        // Loading another scene must keep the same static instance, and the object named Ads must
        // hold that same instance.
        SceneManager.LoadScene(1);
        Assert.Same(first, AdsManager.instance);
        Assert.Same(first, Ads);
        // Two scene loads here, and two banner calls are expected.
        Assert.Equal(2, Said("Android currentActivity.ShowBannerAd()"));
        Object.Destroy(first.gameObject);
        Assert.False(Shown("Ads"));
    }

    [Fact]
    public void AdsStartWithConsentInitialisesAdMobAndRequestsAds()
    {
        Load(0);
        Ads.AllAdsInit(true);
        Engine.Run(0.1f);
        Assert.Equal(1, Said("AdMob initialised with admob-app"));
        Assert.Equal(1, Said("AdMob interstitial admob-interstitial requested color_bg=9B30FF"));
        Assert.Equal(1, Said("AdMob banner admob-banner requested"));
        Assert.Equal(1, Said("AdMob banner admob-banner-large requested"));
        Assert.Equal(1, Said("zys------------------------14"));
        Assert.Equal(1, Said("Android currentActivity.ShowInterstitial(0)"));
        Assert.Equal(0, Said("npa=1"));
    }

    [Fact]
    public void WithoutConsentTheInterstitialAsksForNonPersonalisedAds()
    {
        Load(0);
        Ads.AllAdsInit(false);
        Assert.Equal(1, Said("AdMob interstitial admob-interstitial requested npa=1"));
    }

    [Fact]
    public void AdsTurnedOffCallNoInterstitialOrBanner()
    {
        Load(0);
        // Setting ShowAds to 1 is what this test treats as ads turned off.
        PlayerPrefs.SetInt("ShowAds", 1);
        // Clearing the log drops the calls made while Load started the scene, so only what follows
        // is counted.
        Engine.Lines.Clear();
        Ads.AllAdsInit(true);
        Ads.ShowAdmobBannerLarge();
        var menu = Get<MainMenuController>("Menu");
        menu.CallMainMenuAd();
        menu.PlayButton();
        Engine.Run(30);
        menu.LoadLevel(1);
        Engine.Run(4.5f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Because Said matches substrings, ShowInterstitial here catches both the
        // ShowInterstitial(0) and ShowInterstitial() forms.
        Assert.Equal(0, Said("ShowInterstitial") + Said("ConsoliAds") + Said("ShowBannerAd") + Said("ShowFullVideoAd"));
    }

    [Fact]
    public void ALoadedInterstitialShowsAndTheNextIsRequested()
    {
        Load(0);
        Ads.AllAdsInit(true);
        Engine.Run(0.5f);
        Ads.ShowAdmobInterstitial();
        Assert.Equal(1, Said("AdMob interstitial admob-interstitial shown"));
        // Both the start-up request and the one made after showing match this prefix, whatever
        // parameters follow it.
        Assert.Equal(2, Said("AdMob interstitial admob-interstitial requested"));
    }

    [Fact]
    public void AnUnloadedInterstitialFallsBackOncePerTenthOfASecond()
    {
        Load(0);
        Ads.AllAdsInit(true);
        Ads.ShowAdmobInterstitial();
        // A second call at the same instant adds no line; after 0.12 s, past a tenth of a second,
        // the third call adds one, giving two.
        Ads.ShowAdmobInterstitial();
        Assert.Equal(1, Said("zys------------------------15"));
        Engine.Run(0.12f);
        Ads.ShowAdmobInterstitial();
        Assert.Equal(2, Said("zys------------------------15"));
    }

    [Fact]
    public void BannersLoadHiddenAndShowAndHideOnCall()
    {
        Load(0);
        Ads.AllAdsInit(true);
        Engine.Run(0.6f);
        Assert.Equal(1, Said("AdMob banner admob-banner hidden"));
        Ads.ShowAdmobBanner();
        Ads.ShowAdmobBannerLarge();
        Assert.Equal(2, Said("AdMob banner admob-banner shown"));
        Assert.Equal(2, Said("AdMob banner admob-banner-large shown"));
        Ads.HidebannerSmall();
        Ads.hidebannerLarge();
        Assert.Equal(2, Said("AdMob banner admob-banner-large hidden"));
        Ads.ShowAdmobBanner();
        Ads.HideAdmobBanner();
        Assert.Equal(3, Said("AdMob banner admob-banner hidden"));
    }

    [Fact]
    public void ABannerWithoutAnAdUnitFailsWithItsMessage()
    {
        Load(0);
        Ads.AdmobBannerId = "";
        Ads.AllAdsInit(true);
        Engine.Run(0.6f);
        Assert.Equal(1, Said("HandleFailedToReceiveAd event received with message: no ad unit id"));
    }

    [Fact]
    public void FullVideoEveryThirtySecondsOfGameTimeAndNotWhileFrozen()
    {
        Load(0);
        Engine.Run(29.9f);
        Assert.Equal(0, Said("ShowFullVideoAd"));
        // With timeScale 0 the five seconds add no game time, so the 30 s set by Load is only
        // passed in the final 0.2 s, at 30.1.
        Time.timeScale = 0;
        Engine.Run(5);
        Assert.Equal(0, Said("ShowFullVideoAd"));
        Time.timeScale = 1;
        Engine.Run(0.2f);
        Assert.Equal(1, Said("ShowFullVideoAd"));
    }

    [Fact]
    public void ABannerCallOnceAsTheTimerPassesTenSeconds()
    {
        Load(0);
        // One call by 19.9 s, a second by 20.1 s, and none more up to 29.9 s, so crossing the
        // threshold fires once rather than on every frame.
        Engine.Run(19.9f);
        Assert.Equal(1, Said("ShowBannerAd"));
        Engine.Run(0.2f);
        Assert.Equal(2, Said("ShowBannerAd"));
        Engine.Run(9.8f);
        Assert.Equal(2, Said("ShowBannerAd"));
    }
}
