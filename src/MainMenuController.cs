/*
 * Drives the main menu and level-select screens: Start restores the saved unlock count, enables
 * that many level buttons and either animates the menu or jumps straight to level select. Button
 * handlers start coroutines that time fades, a loading screen and interstitial ads, then swap
 * panels or load a scene. Unlock progress lives in the "LevelsUnlocked" player pref, and the field
 * mirrors it after every write. Ads are shown only while the "ShowAds" pref reads 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Networking;
using ConsoliDLL;



public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// Static handle to the controller, filled in Start, so code holding no reference can reach it.
    /// </summary>
    public static MainMenuController MMC;
    public int LevelsUnlocked;
    public AudioClip Button_Sound;
    public GameObject[] MMItems;
    public GameObject MMPanel;
    public GameObject[] LSItems;
    public GameObject LSPanel;
    public GameObject FadePanel;
    public GameObject[] allLevels;
    public GameObject loading;
    public GameObject NG_Splash;
    public GameObject SettingsPanel;
    public Button lowQ;
    public Button highQ;
    public int graphicsQuality;
    /// <summary>
    /// Static, so it survives the scene load back from a level; Start reads it once and resets it.
    /// </summary>
    public static bool DirectLS = false;
    public static int currentLevel;

    void OnEnable()
    {
    }
    void Start()
    {
        MMC = GetComponent<MainMenuController>();
        // WaitForSeconds runs on scaled time, so a time scale left at 0 would freeze every menu
        // coroutine.
        Time.timeScale = 1;
        Screen.SetResolution(1024, 576, true);
        // Defaults to 1 on a first run, so the first level button is always enabled.
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        if (DirectLS)
        {
            // Back from a level: straight to the level selection; the items open on Back.
            DirectLS = false;
            MMPanel.SetActive(false);
            LSPanel.SetActive(true);
        }
        else
        for (int i = 0; i < MMItems.Length; i++)
        {
            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
        }
        // Enables buttons by index from 0; a saved value of 3 enables allLevels[0] to
        // allLevels[2].
        for (int i = 0; i < LevelsUnlocked; i++)
        {
            allLevels[i].GetComponent<Button>().interactable = true;
        }
    }

    public void CallMainMenuAd()
    {
        StartCoroutine(MainMenuAd());
    }
    

    public IEnumerator MainMenuAd()
    {
        Debug.Log("Main MEnu");
        // GetInt returns 0 for a missing key, so ads show until "ShowAds" is set to something
        // else.
        if(PlayerPrefs.GetInt("ShowAds") == 0)
        {
            yield return new WaitForSeconds(0f);
            ConsoliAds.Instance.ShowInterstitial(0);
        }
    }

    public void PlayButton()
    {

        GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        // Coroutines started by name must match the method name exactly, so renaming the method
        // breaks this call.
        StartCoroutine("MMToLS");
    }
    public void More()
    {
        GetComponent<AudioSource>().PlayOneShot(Button_Sound);
    }
    public void Rate()
    {
        GetComponent<AudioSource>().PlayOneShot(Button_Sound);
    }
    public void NinjaWarLord()
    {
        GetComponent<AudioSource>().PlayOneShot(Button_Sound);
    }
    public void PrivacyPolicy()
    {
        GetComponent<AudioSource>().PlayOneShot(Button_Sound);
    }

    /// <summary>
    /// Total run is about 5 seconds: a 1 s fade, 3 s on the loading screen with an ad, a 1 s fade,
    /// then level select appears.
    /// </summary>
    public IEnumerator MMToLS()
    {
        for (int i = 0; i < MMItems.Length; i++)
        {
            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
        }
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        // Runs alongside this coroutine, so the ad request starts while the loading panel is still
        // being shown.
        StartCoroutine("loading1Ad");
        loading.SetActive(true);
        MMPanel.SetActive(false);
        yield return new WaitForSeconds(3f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        LSPanel.SetActive(true);
        loading.SetActive(false);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    public IEnumerator loading1Ad()
    {
        yield return new WaitForSeconds(0f);
        if (PlayerPrefs.GetInt("ShowAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }
        Debug.Log("Loading 1");
    }

    public void ExitFromMain()
    {
        FindObjectOfType<Exit>().ExitFunc();
    }

    public void BackToMM()
    {
        GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        StartCoroutine("LSToMM");
    }

    public IEnumerator LSToMM()
    {
        for (int i = 0; i < LSItems.Length; i++)
        {
        }
        
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        LSPanel.SetActive(false);
        MMPanel.SetActive(true);
        for (int i = 0; i < MMItems.Length; i++)
        {
            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);
        }
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }



    public void LoadLevel(int levelno)
    {
        currentLevel = levelno;
        // The string form of StartCoroutine allows exactly one argument, which is passed here as
        // the level number.
        StartCoroutine("LoadingLevel", levelno);
        AdsManager.instance.HideAdmobBanner();
    }

    /// <summary>
    /// Waits 1 + 1 + 2 = 4 seconds before loading, and the loading2Ad coroutine starts after the
    /// second wait.
    /// </summary>
    public IEnumerator LoadingLevel(int levelno)
    {
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        LSPanel.SetActive(false);
        MMPanel.SetActive(false);        
        loading.SetActive(true);
        yield return new WaitForSeconds(1f);
        StartCoroutine("loading2Ad");
       yield return new WaitForSeconds(2f);
        // levelno is used directly as the scene's build index.
        SceneManager.LoadSceneAsync(levelno);
    }

    public IEnumerator loading2Ad()
    {
        yield return new WaitForSeconds(0f);
        if (PlayerPrefs.GetInt("ShowAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(2);
        }        
        Debug.Log("Loading 2");
    }

    public void RewardComplete()
    {
        // Adds at most one level per call; with 10 level buttons, a count of 9 fails the test and
        // stays at 9.
        if (LevelsUnlocked < allLevels.Length - 1)
        {
            Debug.Log("RewardComplete" + PlayerPrefs.GetInt("LevelsUnlocked", 1));
            // The increment reads the stored pref rather than the field, and the field is then
            // reloaded from it.
            PlayerPrefs.SetInt("LevelsUnlocked", PlayerPrefs.GetInt("LevelsUnlocked", 1) + 1);
            Debug.Log("afterRewardComplete" + PlayerPrefs.GetInt("LevelsUnlocked", 1));
            LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
            Debug.Log(LevelsUnlocked);
            for (int i = 0; i < LevelsUnlocked; i++)
            {
                allLevels[i].GetComponent<Button>().interactable = true;
            }
        }
    }

    public void UnlockedAllLevels()
    {
        // Writes the full button count, so Start will enable every level button from now on.
        PlayerPrefs.SetInt("LevelsUnlocked", allLevels.Length);
        LevelsUnlocked = allLevels.Length;
       
            for (int i = 0; i < allLevels.Length; i++)
        {
            allLevels[i].GetComponent<Button>().interactable = true;
        }
    }

    public void Settings()
    {
       SettingsPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    public void LowQ()
    {
        // Only the preference is saved; each quality button is disabled while its own setting is
        // the active one.
        PlayerPrefs.SetInt("Graphics", 0);
        lowQ.interactable = false;
        highQ.interactable = true;
    }
    public void HighQ()
    {
        PlayerPrefs.SetInt("Graphics", 1);
        lowQ.interactable = true;
        highQ.interactable = false;
    }
}
