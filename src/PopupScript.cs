using UnityEngine;

public class PopupScript : MonoBehaviour
{
    // Set by a level on its way back to the main menu.
    public static bool popshow;
    public GameObject popup;

    void Start()
    {
        if (popshow)
        {
            popshow = false;
            popup.SetActive(true);
        }
    }
}
