/*
 * Runs the in-level UI as a scene-wide singleton: it starts each level paused with the intro or
 * cutscene, shows the pause, inventory, level complete and failed panels, and loads the next
 * level, menu or a restart. Pausing and resuming set Time.timeScale and the player's input
 * together, and the ad calls come from coroutines with zero-length real-time waits. Each frame it
 * also drives a hold-to-fill progress bar for the GameManager's current interactable object,
 * calling that object back once the bar fills. Start must run first because it caches the
 * GameManager that almost every method reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
    /// <summary>
    /// Cached in Start from GameManager.GM. Update and the button handlers dereference it, so they
    /// depend on Start having run.
    /// </summary>
    GameManager gm;

    /// <summary>
    /// Assigned in Awake, so other scripts can reach this controller from their own Start.
    /// </summary>
    public static UIController UC;

    [Header("==================== Controls UI ====================")]

    public GameObject controls;
    public GameObject InGameUI;

    public GameObject vehicleControls;
    /// <summary>
    /// Static, so the value outlives scene reloads; Start sets it to true before flipping it.
    /// </summary>
    public static bool isSteering = true;
    // Car Steer UI
    public GameObject steerUI_Car;
    public GameObject buttonUI_Car;

    [Header("==================== Important Panels ====================")]

    public GameObject LevelCompletePanel;
    public GameObject LevelFailedPanel;
    public GameObject PausePanel;
    public GameObject FadePanel;
    //Loading panel
    public GameObject loadingPanel;
    public GameObject levelTitle;
    public GameObject Tutorial_Intro_Panel;
    public GameObject blockedAreaText;
    public GameObject cash_text_UI;
    public GameObject people_text_UI;
    public GameObject lockPick_Count_UI;
    public Text throw_Count_UI;
    public Text gunAmmo_Count_UI;
    public GameObject EnterCarDoor_UI;
    public GameObject ExitCarDoor_UI;
    public GameObject LockPick_UI;
    public GameObject SummaryPoint;
    public GameObject zoomIn;
    public GameObject zoomOut;

    [Header("==================== Inventory UI ====================")]

    public GameObject InventoryPanel;
    public Image[] Detail_Section;

    public Sprite noWeaponImage;

    public AudioClip buttonPress;

    public GameObject unityad;


    [Header("========== Virtual Simulator ==========")]
    public GameObject InteractionButton;
    public GameObject LB_LoadingBarBG;
    public Image LB_LoadingBarImage;
    public GameObject timer;
    /// <summary>
    /// Hold-to-fill bar state that Update advances: LB_Loading means the action is held, LB_tParam
    /// is progress from 0 to 1, and LB_LoadingBarFull latches once progress reaches 1.
    /// </summary>
    [HideInInspector]
    public bool LB_Loading;
    [HideInInspector]
    public bool LB_LoadingBarFull;
    [HideInInspector]
    public float LB_LoadingFillAmount;
    [HideInInspector]
    public float LB_tParam;
    /// <summary>
    /// Fill rate per second of scaled time: filling from 0 to 1 takes 1 / 0.2 = 5 seconds. Draining
    /// uses ten times this rate, 2 per second, so a full bar empties in half a second.
    /// </summary>
    float LB_LoadingBarSpeed = 0.2f;

    private void Awake()
    {
        UC = gameObject.GetComponent<UIController>();
    }
    
    // Use this for initialization
    void Start ()
    {
        // Every level opens on the button controls.
        isSteering = true;
        ChangeDriveInput ();

        // The level opens with time frozen. Fades and waits that must run from here on use
        // unscaled animation or real-time waits.
        Time.timeScale = 0;
        PlayerPrefs.SetInt ("GPToLS", 0);

        gm = GameManager.GM;
        // Picks the opening sequence depending on whether the GameManager's cutscene manager
        // reports a cutscene.
        StartCoroutine("StartingShashka");
        Cursor.visible = true;

        AdsManager.instance.Progession_Level_Start();
        AdsManager.instance.HideAdmobBanner();
    }

    void Update ()
    {
        // The bar logic runs only while an interactable object is current. Otherwise the bar's
        // progress stays where it was left.
        if (gm.CurrentInteractableObject)
        {
            if (LB_Loading)
            {
                // Mathf.Lerp(0, 1, t) clamps t, so the fill shown equals progress capped at 1. For
                // example, after 2.5 seconds held, t is 0.5 and the bar is half full.
                if (LB_tParam < 1.0f && !LB_LoadingBarFull)
                {
                    LB_tParam += Time.deltaTime * LB_LoadingBarSpeed;
                    LB_LoadingFillAmount = Mathf.Lerp(0f, 1f, LB_tParam);
                    LB_LoadingBarImage.fillAmount = LB_LoadingFillAmount;
                }
                else if (LB_tParam >= 1.0f && !LB_LoadingBarFull)
                {
                    // Latching here makes the completion callback fire once. Every branch also
                    // requires the bar not to be full, so the bar freezes until LB_LoadingBarFull
                    // is cleared.
                    LB_LoadingBarFull = true;

                    gm.CurrentInteractableObject.WorkingOnTable_LB_Complete();
                }
            }
            else
            {
                // Releasing drains the bar at the faster rate instead of resetting it, so a quick
                // re-press continues from the remaining progress.
                if (LB_tParam > 0f && !LB_LoadingBarFull)
                {
                    LB_tParam -= Time.deltaTime * (LB_LoadingBarSpeed * 10);
                    LB_LoadingFillAmount = Mathf.Lerp(0f, 1f, LB_tParam);
                    LB_LoadingBarImage.fillAmount = LB_LoadingFillAmount;
                }
                else if (LB_tParam <= 0f && !LB_LoadingBarFull)
                {
                    // Once empty, the bar is hidden and the object's audio is stopped. This
                    // repeats every frame while the bar stays empty and released.
                    LB_LoadingBarBG.SetActive(false);
                    if (gm.CurrentInteractableObject.audioS)
                    {
                        gm.CurrentInteractableObject.audioS.Stop();
                    }
                }
            }
        }
    }

    public IEnumerator StartingShashka()
    {
        // Without a cutscene, the fade opens, the player camera is enabled and the tutorial intro
        // is shown. Otherwise the fade opens and cutscene 0 starts.
        if (gm.GetComponent<CutSceneManager_New>().hasCutscene == false)
        {
            FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            yield return new WaitForSeconds(0);
            gm.player_Cam.GetComponent<Camera>().enabled = true;
            Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
        else
        {
            yield return new WaitForSeconds(0);
            FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            gm.GetComponent<CutSceneManager_New>().StartCutScenes(0);
        }
    }

    public void PauseGame()
    {
        SummaryPoint.SetActive(false);
        gm.minimapCam.SetActive(false);
        controls.SetActive(false);
        // Freezes game time and tells the player's input to pause, together. ResumeGame undoes
        // both in the same way.
        Time.timeScale = 0;
        gm.player.GetComponent<vThirdPersonInput>().PauseGame(0);
        StartCoroutine("PauseAd");
        // The car camera's audio listener is silenced only when an object named CarCamera exists
        // in the scene.
        if (GameObject.Find("CarCamera") != null)
            GameObject.Find("CarCamera").GetComponent<AudioListener>().enabled = false;
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        // The end position is set before each open, so the panel always slides to the same spot.
        PausePanel.GetComponent<EasyTween>().animationParts.PositionPropetiesAnim.SetPosEnd(new Vector3(-205, 0, 0), this.transform);
        PausePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    public IEnumerator PauseAd()
    {
        Debug.LogError("zys3---------------:" + PlayerPrefs.GetInt("ShowAds"));
        // A real-time wait, because time is frozen by the time this runs. A ShowAds value of 0
        // lets the interstitial and large banner show.
        yield return new WaitForSecondsRealtime(0);

        if (PlayerPrefs.GetInt("ShowAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(3);
            AdsManager.instance.ShowAdmobBannerLarge();
        }

        Debug.Log("Pause Ad");
    }

    public void ResumeGame()
    {
        SummaryPoint.SetActive(true);
        gm.minimapCam.SetActive(true);
        controls.SetActive(true);
        // Restores everything PauseGame hid and froze, then closes the pause panel by toggling its
        // animation again.
        Time.timeScale = 1;
        gm.player.GetComponent<vThirdPersonInput>().PauseGame(1);
        if (GameObject.Find("CarCamera") != null)
            GameObject.Find("CarCamera").GetComponent<AudioListener>().enabled = true;
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        PausePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        AdsManager.instance.hidebannerLarge();
    }

    public void LevelComplete()
    {
        SummaryPoint.SetActive(false);
        gm.minimapCam.SetActive(false);
        InGameUI.SetActive(false);
        vehicleControls.SetActive(false);
        LevelCompletePanel.GetComponent<EasyTween>().animationParts.PositionPropetiesAnim.SetPosEnd(new Vector3(-205, 0, 0), this.transform);
        LevelCompletePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        SC_Manager.SC_Instance.RateUsPanelEvent();

        // Raises the unlocked-level count only forward and only below build index 10. For example,
        // finishing level 3 with 3 unlocked stores 4, while 6 unlocked stays 6.
        if (PlayerPrefs.GetInt("LevelsUnlocked") <= Application.loadedLevel && Application.loadedLevel < 10)
        {
            PlayerPrefs.SetInt("LevelsUnlocked", Application.loadedLevel + 1);
        }
        
        StartCoroutine("LevelCompleteAd");

        AdsManager.instance.Progession_Level_Complete();
    }
    public IEnumerator LevelCompleteAd()
    {
        // Same ad gate as PauseAd. LevelFailedAd uses the same interstitial slot.
        yield return new WaitForSecondsRealtime(0);

        if (PlayerPrefs.GetInt("ShowAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(4);
            AdsManager.instance.ShowAdmobBannerLarge();
        }
        Debug.Log("LevelComplete Ad");
    }

    public void LevelFailed()
    {
        SummaryPoint.SetActive(false);
        gm.minimapCam.SetActive(false);
        InGameUI.SetActive(false);
        vehicleControls.SetActive(false);
        
        StartCoroutine("LevelFailedAd");
        
        LevelFailedPanel.GetComponent<EasyTween>().animationParts.PositionPropetiesAnim.SetPosEnd(new Vector3(-205, 0, 0), this.transform);
        LevelFailedPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

        AdsManager.instance.Progession_Level_Failed();
    }
    public IEnumerator LevelFailedAd()
    {
        yield return new WaitForSecondsRealtime(0);

        if (PlayerPrefs.GetInt("ShowAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(4);
            AdsManager.instance.ShowAdmobBannerLarge();
        }
        Debug.Log("LevelFailed Ad");
    }

    public void LoadNextLevel()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        // Build index 10 is treated as the last level. Both branches end by loading scene 0.
        if (SceneManager.GetActiveScene().buildIndex == 10)
        {
            StartCoroutine("GameFinishLoading");
        }
        else
        {
            StartCoroutine("Loading");
        }
        AdsManager.instance.hidebannerLarge();
    }
    public IEnumerator Loading()
    {
        // Unscaled timing lets the fade play even when Time.timeScale is 0.
        FadePanel.GetComponent<EasyTween>().SetUnscaledTimeAnimation(true);
        FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        
        // Timeline: the fade runs for 1 second and then toggles closed, the loading panel shows
        // for 2 seconds, loading1Ad starts, and after 2 more seconds scene 0 loads.
        yield return new WaitForSecondsRealtime(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        loadingPanel.SetActive(true);
        yield return new WaitForSecondsRealtime(2);

        StartCoroutine(loading1Ad());

        yield return new WaitForSecondsRealtime(2f);


        // These static flags outlive the scene change and are read on the menu side after scene 0
        // loads.
        PopupScript.popshow = true;
        MainMenuController.DirectLS = true;

        SceneManager.LoadSceneAsync(0);
    }
    public IEnumerator loading1Ad()
    {
        yield return new WaitForSeconds(0);

        Debug.Log("Loading 1");
    }

    public IEnumerator GameFinishLoading()
    {
        FadePanel.GetComponent<EasyTween>().SetUnscaledTimeAnimation(true);
        FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSecondsRealtime(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        loadingPanel.SetActive(true);
        MainMenuController.DirectLS = true;
        PopupScript.popshow = true;
        yield return new WaitForSecondsRealtime(2);

       

        SceneManager.LoadSceneAsync(0);
    }

    public void Restart()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        // LoadScene switches scenes at the end of the frame, so the banner call after it still
        // runs.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        AdsManager.instance.hidebannerLarge();
    }

    public void GoToMainMenu()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        // The flags are set before the load so the menu scene sees them when it starts.
        MainMenuController.DirectLS = true;
        PopupScript.popshow = true;
        SceneManager.LoadScene(0);
        AdsManager.instance.hidebannerLarge();
    }

    public void ChangeDriveInput()
    {
        
            // Flips between steering-wheel and button car controls, keeping exactly one of the two
            // UIs active.
            if (isSteering == true)
            {
                isSteering = false;
                steerUI_Car.SetActive(false);
                buttonUI_Car.SetActive(true);
            }
            else
            {
                isSteering = true;
                steerUI_Car.SetActive(true);
                buttonUI_Car.SetActive(false);
            }
    }


    public void OpenCloseInventory(){
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
		// Only a time scale of exactly 1 counts as running. Any other value, such as 0 while
		// paused, takes the else branch and resumes at 1.
		if (Time.timeScale == 1) {
			gm.player.GetComponent<vThirdPersonInput> ().PauseGame (0);
			Time.timeScale = 0;
		}
		else {
			gm.player.GetComponent<vThirdPersonInput> ().PauseGame (1);
			Time.timeScale = 1;
		}
        InventoryPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}

    public void CloseAllDetailPanels()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        // Deactivates the GameObject of every detail image, not just the Image component.
        foreach (Image img in Detail_Section)
        {
            img.gameObject.SetActive(false);
        }
    }
}
