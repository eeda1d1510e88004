/*
 * Lets the player get into and out of a car and pick a locked car's door, sharing the chosen car
 * through the GameManager's currentCar. Enter stores this button's car there; exit reads it back,
 * so whichever button handles exit acts on the car that was entered.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarDoorButton : MonoBehaviour
{
    public GameObject currentCar;

    private GameManager gm;
    
    void Start()
    {
        gm = GameManager.GM;
    }

    public void enterexit(bool val)
    {
        if (val)
        {
            gm.currentCar = currentCar;

            currentCar.transform.parent.GetComponent<AudioSource>().Play();
        }else if (!val)
        {
            currentCar = gm.currentCar;
        }

        currentCar.GetComponent<EnterCar>().EnterExitCar(val);
    }

	/// <summary>
	/// Runs only while at least one lockpick is left; it spends one, unlocks the car, plays its
	/// sound and swaps the lockpick prompt for an enabled enter-door button.
	/// </summary>
	public void PickCarLock() {
		if (gm.lockpickCount > 0) {
			gm.RemoveLockPick (1);
			currentCar.GetComponent<EnterCar> ().isLocked = false;
            currentCar.GetComponent<AudioSource>().Play();
            gm.uicontroller.LockPick_UI.SetActive(false);
            gm.uicontroller.EnterCarDoor_UI.GetComponent<Button>().interactable = true;
        }
	}

}
