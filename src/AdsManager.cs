/*
 * Runs the game's ads from one persistent object: it loads a Google Mobile Ads interstitial and
 * two banners, and forwards interstitial, banner and full-video requests to methods on the current
 * Android activity through JNI. Every show path reads the PlayerPrefs key "ShowAds" and acts only
 * while it is 0, which is also what GetInt returns when the key was never set. InitializeAdmob,
 * reached through AllAdsInit, must run before ShowAdmobInterstitial, because that method uses the
 * interstitial created in RequestInterstitial. Update drives a repeating 30-second countdown in
 * the static fullVideotime, asking for a native banner as it passes 10 seconds and a full video at
 * zero.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GoogleMobileAds.Api;



public class AdsManager : MonoBehaviour
{

    /// <summary>
    /// Debounces the fallback in ShowAdmobInterstitial: set on the first failed show and cleared by
    /// waitToCallFail 0.1 seconds later, so repeated calls inside that window do nothing.
    /// </summary>
    private bool adfail = false;

    /// <summary>
    /// Chooses what ShowAdmobInterstitial does when no interstitial is loaded; CallVungle is the
    /// only member and, being value 0, is also the default of OnAdmobFail.
    /// </summary>
    public enum ShowOnFail
    {
        CallVungle

    }


    /// <summary>
    /// Set by the first Awake; any later copy destroys its own GameObject.
    /// </summary>
    public static AdsManager instance;
    [Header("Admob Ids")]
    public string AdmobAppId = string.Empty;
    public string AdmobInterstitialId = string.Empty;
    public string AdmobBannerId = string.Empty;
    public string AdMobBannerLargeID = string.Empty;
    /// <summary>
    /// Static so it outlives scenes; createAdRequest reads it each time an interstitial is
    /// requested.
    /// </summary>
    public static bool userConsent;
    public ShowOnFail OnAdmobFail;


    public string RewardedVideoID;

    //-------------------------VUNGLE------------
    [Header("Vungle Ids")]
    public string androidAppID;
    public string PlacementIds;

    #region Admob Ad Units
    /// <summary>
    /// Static, so the ad objects are shared across scenes; ABanner and ABannerLarge replace the
    /// banners after InitAdmobBanner and InitAdmobLarge destroy the old ones.
    /// </summary>
    private static InterstitialAd interstitial;
    private static BannerView admobBanner;
    private static BannerView admobBannerLarge;
    #endregion

    static AdsManager()
    {
        fullVideotime = 30;
    }

    private void Awake()
    {
        Debug.LogError("zys------------------------01");
        // Runs before the singleton check, so even a duplicate about to be destroyed asks the
        // activity for a banner.
        ShowBannerAd();

        //------------------singleton
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);

        }
        else
        {
            Destroy(gameObject);
        }
    }


    public void Progession_Level_Start() // call when game started
    {
        ShowBannerAd();
    }

    public void Progession_Level_Complete() // call when user completes the game 
    {


    }
    public void Progession_Level_Failed() // call when user failed the game
    {

    }


    public void GameAnaCall()
    {
        Debug.LogError("zys------------------------07");
    }




    /// <summary>
    /// Consent is stored before InitializeAdmob because the first interstitial request, made inside
    /// it, already reads userConsent.
    /// </summary>
    public void AllAdsInit(bool userconsent_new)
    {
        Debug.LogError("zys------------------------08");
        //GDPR Ads
        userConsent = userconsent_new;
        InitializeAdmob();
        Vungleinit();
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        // Asks the current Android activity to run its ShowInterstitial method with one argument,
        // 0, while ads are on. That method must exist on the activity, or the call fails at runtime.
        if (PlayerPrefs.GetInt("ShowAds") == 0)
            currentActivity.Call("ShowInterstitial", new object[] { 0 });
    }

    public void RemoveLogs()
    {
    }

    //----------vungle

    public void Vungleinit()
    {
        Debug.LogError("zys------------------------14");
    }

    public void VungleShow()
    {
        Debug.LogError("zys------------------------15");
    }

    #region Admob Initialize

    /// <summary>
    /// Interstitial loading starts at once, while both banners are only scheduled, each created 0.1
    /// seconds later through Invoke.
    /// </summary>
    public void InitializeAdmob()
    {

        MobileAds.Initialize(AdmobAppId);
        RequestInterstitial();


        InitAdmobBanner();
        InitAdmobLarge();
    }

    #endregion

    #region Admob Interstitial Ad

    public void RequestInterstitial()
    {
        Debug.LogError("zys------------------------02");
        interstitial = new InterstitialAd(AdmobInterstitialId);
        interstitial.LoadAd(createAdRequest());
    }
    #endregion

    #region Ad Request
    /// <summary>
    /// With consent the request carries a color_bg extra; without it, npa=1 asks Google for
    /// non-personalized ads. The banners build plain requests and skip this choice.
    /// </summary>
    AdRequest createAdRequest()
    {
        Debug.LogError("zys------------------------16");

       


        //for personalization ads admin policy
        if (userConsent)
        {
       
            return new AdRequest.Builder()
                                .AddExtra("color_bg", "9B30FF")
                                .Build();
        } else
        {

            return new AdRequest.Builder()
                .AddExtra("npa", "1")
                .Build();
        }




        
    }
    #endregion

    #region Show Interstitial
    /// <summary>
    /// Example with nothing loaded: the first call sets adfail, starts the reset coroutine and
    /// calls VungleShow; a second call within 0.1 seconds finds adfail true and does nothing.
    /// </summary>
    public void ShowAdmobInterstitial()
    {
        Debug.LogError("zys------------------------03");
        if (PlayerPrefs.GetInt("ShowAds") == 0)
        {                     //If Admob Interstitial is ready then call it
            print("CallInter");
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                // The shown ad is replaced with a freshly requested one so the next call has an ad
                // loading.
                RequestInterstitial();
                adfail = false;
            }
            else//else run as per required
            {
                if (adfail == false)
                {
                    adfail = true;
                    StartCoroutine(waitToCallFail());
                    if (OnAdmobFail == ShowOnFail.CallVungle)
                    {
                        VungleShow();
                    }
                }
            }
        }

    }


    /// <summary>
    /// Clears adfail after 0.1 seconds so the next failed show can trigger the fallback again.
    /// </summary>
    IEnumerator waitToCallFail()
    {
        Debug.LogError("zys------------------------06");
        yield return new WaitForSeconds(0.1f);
        adfail = false;

    }

    #endregion


    #region Admob banner


    public void RequestBanner()
    {
        Debug.LogError("zys------------------------08");
    }


    public void InitAdmobBanner()
    {
        Debug.LogError("zys------------------------09");
        if (admobBanner != null)
        {
            admobBanner.Destroy();
        }

        // Invoke finds the method by its name, so this string must match ABanner if that method is
        // renamed.
        Invoke("ABanner", 0.1f);
    }

    #endregion






    #region Show banners
    //Show Admob Banners
    public void ShowAdmobBanner()  //SMART BANNER
    {
        Debug.LogError("zys------------------------04");
        if (PlayerPrefs.GetInt("ShowAds") == 0)
        {
            if (admobBanner != null)
            {
                admobBanner.Show();
            }
        }
    }
    /// <summary>
    /// Requests the activity's ShowInterstitial with no arguments before showing the 300x250
    /// banner, both only while ads are on.
    /// </summary>
    public void ShowAdmobBannerLarge() //BIG Banner
    {
        Debug.LogError("zys------------------------05555555555555");

        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        if (PlayerPrefs.GetInt("ShowAds") == 0)
        {
            currentActivity.Call("ShowInterstitial", new object[] {} );
            print("CallBannerLarge");

            if (PlayerPrefs.GetInt("ShowAds") != 1)
            {
                if (admobBannerLarge != null)
                {
                    admobBannerLarge.Show();
                }

            }
        }

    }

    #endregion

    public void InitAdmobLarge()
    {
        Debug.LogError("zys------------------------10");
        if (admobBannerLarge != null)
        {
            admobBannerLarge.Destroy();
        }

        // The string must match the ABannerLarge method name for Invoke to find it.
        Invoke("ABannerLarge", 0.1f);
    }



    void ABannerLarge()
    {
        Debug.LogError("zys------------------------11");
        // MediumRectangle is the 300x250 size, pinned to the top-right corner.
        admobBannerLarge = new BannerView(AdMobBannerLargeID, AdSize.MediumRectangle, AdPosition.TopRight);

        AdRequest request = new AdRequest.Builder().Build();
        admobBannerLarge.LoadAd(request);
        // Handlers are attached after LoadAd is called on the same frame.
        admobBannerLarge.OnAdLoaded += this.HandleAdLoaded_Large;
        admobBannerLarge.OnAdFailedToLoad += this.HandleAdFailedToLoad_Large;
    }

    void ABanner()
    {

        Debug.LogError("zys------------------------12");

        // SmartBanner sizes itself to the screen width and sits at the top.
        admobBanner = new BannerView(AdmobBannerId, AdSize.SmartBanner, AdPosition.Top);
       

        AdRequest request = new AdRequest.Builder().Build();
        admobBanner.LoadAd(request);
        admobBanner.OnAdLoaded += this.HandleAdLoaded;
        admobBanner.OnAdFailedToLoad += this.HandleAdFailedToLoad;
    }

    #region Hide Banner
    /// <summary>
    /// Both banners are hidden whether or not ads are on; only the activity call depends on
    /// ShowAds.
    /// </summary>
    public void HideAdmobBanner()
    {


        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        // The native interstitial is requested here too while ads are on, before both banners are
        // hidden.
        if (PlayerPrefs.GetInt("ShowAds") == 0)
            currentActivity.Call("ShowInterstitial", new object[] { });
        Debug.LogError("zys------------------------13");
        if (admobBanner != null)
        {
            admobBanner.Hide();
        }
        if (admobBannerLarge != null)
        {
            admobBannerLarge.Hide();
        }
    }

    #endregion

    public void Firebasecall()
    {
    }


    /// <summary>
    /// Hides without checking ShowAds; does nothing before ABannerLarge has run.
    /// </summary>
    public void hidebannerLarge()
    {
        if (admobBannerLarge != null)
        {
            admobBannerLarge.Hide();
        }
    }

    /// <summary>
    /// Hides without checking ShowAds; does nothing before ABanner has run.
    /// </summary>
    public void HidebannerSmall()
    {
        if (admobBanner != null)
        {
            admobBanner.Hide();
        }
    }
    //Callbacks

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        // A freshly loaded small banner is hidden at once, so it stays off screen until
        // ShowAdmobBanner is called.
        MonoBehaviour.print("HandleAdLoaded event received");
        HidebannerSmall();
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleFailedToReceiveAd event received with message: " + args.Message);

    }



    public void HandleAdLoaded_Large(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
        // Same as the small banner: a loaded large banner stays hidden until ShowAdmobBannerLarge.
        hidebannerLarge();
    }

    public void HandleAdFailedToLoad_Large(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleFailedToReceiveAd event received with message: " + args.Message);

    }

    //full video
    public static float fullVideotime = 30;
    /// <summary>
    /// Once positive, the value never stays at or below zero, because reaching zero resets it to
    /// 30; a value set to 0 or below elsewhere stops the cycle.
    /// </summary>
    protected void Update()
    {
        if (fullVideotime > 0)
        {
            // Holds only on the frame where the value will cross 10: with deltaTime 0.02 and value
            // 10.01, 10.01 <= 10.02 and 10.01 > 10 hold, and after subtracting it is 9.99, so the
            // banner is requested once per cycle.
            if (fullVideotime <= (10 + Time.deltaTime) && fullVideotime > 10)
            {
                ShowBannerAd();
            }
            fullVideotime -= Time.deltaTime;

            if (fullVideotime <= 0)
            {
                fullVideotime = 30;
                ShowFullVideoAd();
            }
        }
    }



    /// <summary>
    /// Calls the activity's ShowFullVideoAd with no arguments; Update calls this each time the
    /// countdown reaches zero.
    /// </summary>
    public void ShowFullVideoAd()
    {
        Debug.LogError("zys------------------------6666666666666");
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        if (PlayerPrefs.GetInt("ShowAds") == 0)
            currentActivity.Call("ShowFullVideoAd");
    }
    /// <summary>
    /// Asks the activity for its own banner; called from Awake, Progession_Level_Start and the
    /// 10-second point of the countdown.
    /// </summary>
    public void ShowBannerAd()
    {
        Debug.LogError("zys------------------------777777777777");
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        if (PlayerPrefs.GetInt("ShowAds") == 0)
            currentActivity.Call("ShowBannerAd");
    }
}
