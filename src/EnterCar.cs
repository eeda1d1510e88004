using UnityEngine;

/// <summary>
/// Swaps the player for the car: its camera, named CarCamera, and the vehicle controls.
/// </summary>
public class EnterCar : MonoBehaviour
{
    public bool isLocked = true;
    public GameObject carCamera;

    public void EnterExitCar(bool val)
    {
        if (isLocked)
        {
            return;
        }
        UIController ui = GameManager.GM.uicontroller;
        GameManager.GM.player.SetActive(!val);
        carCamera.SetActive(val);
        ui.controls.SetActive(!val);
        ui.vehicleControls.SetActive(val);
        ui.EnterCarDoor_UI.SetActive(!val);
        if (!val)
        {
            ui.ExitCarDoor_UI.SetActive(false);
        }
    }
}
