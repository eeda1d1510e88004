using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-level state of a level: the player, cameras, current car, lock picks and the interactable
/// the player stands at; other scripts reach it through the static GM.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager GM;

    public UIController uicontroller;
    public GameObject player;
    public GameObject player_Cam;
    public GameObject minimapCam;
    public GameObject currentCar;
    public int lockpickCount;
    public InteractableObject CurrentInteractableObject;

    private void Awake()
    {
        // Set in Awake so other scripts' Start methods can read GM.
        GM = gameObject.GetComponent<GameManager>();
    }

    public void RemoveLockPick(int count)
    {
        lockpickCount -= count;
        uicontroller.lockPick_Count_UI.GetComponent<Text>().text = lockpickCount.ToString();
    }

    /// <summary>
    /// Pressing the interaction button shows the bar and starts the work sound; releasing it lets the
    /// bar drain.
    /// </summary>
    public void InteractionButton(bool val)
    {
        if (val)
        {
            uicontroller.LB_LoadingBarBG.SetActive(true);
            CurrentInteractableObject.audioS.Play();
        }
        uicontroller.LB_Loading = val;
    }

    public void CloseIntroPanel()
    {
        uicontroller.Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        Time.timeScale = 1;
    }
}
