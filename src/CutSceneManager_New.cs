using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a level's cutscenes one after another while the level is frozen, then hands over to the
/// player camera.
/// </summary>
public class CutSceneManager_New : MonoBehaviour
{
    public bool hasCutscene;
    public GameObject[] cutScenes;
    public float[] cutSceneTimes;

    public void StartCutScenes(int index)
    {
        StartCoroutine(PlayCutScene(index));
    }

    IEnumerator PlayCutScene(int index)
    {
        for (int i = 0; i < cutScenes.Length; i++)
        {
            cutScenes[i].SetActive(i == index);
        }
        // Realtime, because the level's time scale is 0 while cutscenes play.
        yield return new WaitForSecondsRealtime(cutSceneTimes[index]);
        if (index + 1 < cutScenes.Length)
        {
            StartCutScenes(index + 1);
        }
        else
        {
            cutScenes[index].SetActive(false);
            GameManager.GM.player_Cam.GetComponent<Camera>().enabled = true;
            Time.timeScale = 1;
        }
    }
}
