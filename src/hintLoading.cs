/*
 * Cycles hint text every 3 seconds while enabled, either in order or at random. Each pass waits,
 * shows the hint and restarts itself, using real time when the game is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class hintLoading : MonoBehaviour {

	public string[] hints;
	public GameObject hint_text;
    public int hintsIndex;
    public bool isLinear;

    void OnEnable()
    {
        StartCoroutine(ShowHints());
    }

    public IEnumerator ShowHints()
    {
        if (isLinear)
        {
            // In order with 3 hints: index 2 becomes 3, shows nothing, is reset to -1, and the
            // next pass increments it to 0.
            hintsIndex++;
        }
        else
        {
            hintsIndex = Random.Range(0, hints.Length);
        }
        if (Time.timeScale == 0)
            yield return new WaitForSecondsRealtime(3);
        else
            yield return new WaitForSeconds(3);

        if (hintsIndex < hints.Length)
        {
            hint_text.GetComponent<Text>().text = hints[hintsIndex];
        }
        else
        {
            hintsIndex = -1;
        }
        StartCoroutine(ShowHints());
    }
}
