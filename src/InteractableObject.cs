using UnityEngine;

/// <summary>
/// Work place that the player uses with the interaction button; a full loading bar completes the
/// level.
/// </summary>
public class InteractableObject : MonoBehaviour
{
    public AudioSource audioS;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            GameManager.GM.CurrentInteractableObject = this;
            GameManager.GM.uicontroller.InteractionButton.SetActive(true);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            GameManager.GM.CurrentInteractableObject = null;
            GameManager.GM.uicontroller.InteractionButton.SetActive(false);
        }
    }

    public void WorkingOnTable_LB_Complete()
    {
        audioS.Stop();
        GameManager.GM.uicontroller.LB_LoadingBarBG.SetActive(false);
        GameManager.GM.uicontroller.InteractionButton.SetActive(false);
        UIController.UC.LevelComplete();
    }
}
