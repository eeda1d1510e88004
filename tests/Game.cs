/*
 * Helpers shared by every test class; the static Engine and static game fields outlive a test, so
 * parallel runs are off and Load resets them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the start does, from a clean engine and no saved values.</summary>
public static class Game
{
    public static void Load(int scene)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        MainMenuController.DirectLS = false;
        PopupScript.popshow = false;
        AdsManager.fullVideotime = 30;
        SceneManager.BuildScene = Scenes.Build;
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static bool Shown(string name) => GameObject.Find(name);
    /// <summary>
    /// GetComponent is called on Find's result, so a missing object throws here.
    /// </summary>
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static int Said(string text) => Engine.Lines.Count(l => l.Contains(text));
}
