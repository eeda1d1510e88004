/*
 * Drives the main menu scene: start-up state from saved preferences, the play and back
 * transitions, level buttons, reward and unlock-all, settings, sound buttons, the return from a
 * paused level with its one-time popup, and the rotating loading hints. Load deletes all
 * preferences, so tests that need a saved value set it afterwards and reload scene 0 for the menu
 * to read it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
    MainMenuController Menu => Get<MainMenuController>("Menu");

    [Fact]
    public void MenuStartOpensItemsAndTheSavedNumberOfLevels()
    {
        Load(0);
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        // Clearing the log keeps the first load's lines from counting toward the resolution line.
        Engine.Lines.Clear();
        SceneManager.LoadScene(0);
        Engine.Run(1);
        Assert.Equal(1, Said("resolution 1024x576"));
        Assert.True(Shown("Fade") && Shown("PlayItem") && Shown("ExitItem"));
        // With 3 saved, buttons up to Level3 are interactable and Level4 is not.
        Assert.True(Get<Button>("Level3").interactable);
        Assert.False(Get<Button>("Level4").interactable);
    }

    [Fact]
    public void PlayReachesTheLevelSelectionThroughLoadingAndBackReturns()
    {
        Load(0);
        Engine.Run(1);
        Menu.PlayButton();
        // 4.5 s after Play the loading panel shows and the place-1 interstitial has been called;
        // by 5.1 s the level selection has replaced it.
        Engine.Run(4.5f);
        Assert.True(Shown("Loading") && !Shown("PlayItem"));
        Assert.Equal(1, Said("ConsoliAds interstitial, place 1"));
        Engine.Run(0.6f);
        Assert.True(Shown("LevelSelection") && !Shown("Loading") && !Shown("MainMenu"));
        Menu.BackToMM();
        Engine.Run(1.7f);
        Assert.True(Shown("MainMenu") && Shown("PlayItem") && !Shown("LevelSelection"));
    }

    [Fact]
    public void LevelButtonHidesBannersAndLoadsThatScene()
    {
        Load(0);
        Menu.LoadLevel(3);
        Assert.Equal(1, Said("Android currentActivity.ShowInterstitial()"));
        // The level scene is not yet active at 3.9 s but is by 4.1 s.
        Engine.Run(3.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(0.2f);
        Assert.Equal(1, Said("ConsoliAds interstitial, place 2"));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void RewardUnlocksOneMoreLevelButStopsBelowTheLast()
    {
        Load(0);
        Menu.RewardComplete();
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(Get<Button>("Level2").interactable);
        // From 9 a reward must not unlock level ten; the reload makes the buttons reflect the
        // saved 9.
        PlayerPrefs.SetInt("LevelsUnlocked", 9);
        SceneManager.LoadScene(0);
        Engine.Run(0.1f);
        Menu.RewardComplete();
        Assert.Equal(9, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.False(Get<Button>("Level10").interactable);
    }

    [Fact]
    public void UnlockAllLevelsEnablesAndSavesEveryLevel()
    {
        Load(0);
        Menu.UnlockedAllLevels();
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(Get<Button>("Level10").interactable);
        // After unlock-all, a reward leaves the count at ten.
        Menu.RewardComplete();
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));
    }

    [Fact]
    public void SettingsOpenAndCloseAndQualityIsSaved()
    {
        Load(0);
        Menu.Settings();
        Assert.True(Shown("Settings"));
        Menu.LowQ();
        // The default 5 tells a missing key apart from a saved 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Graphics", 5));
        Assert.False(Menu.lowQ.interactable);
        Menu.HighQ();
        Assert.Equal(1, PlayerPrefs.GetInt("Graphics"));
        Assert.True(Menu.lowQ.interactable && !Menu.highQ.interactable);
        Menu.Settings();
        Assert.False(Shown("Settings"));
    }

    [Fact]
    public void ExitQuitsAndTheOtherButtonsPlayTheirSound()
    {
        Load(0);
        Menu.CallMainMenuAd();
        // The test runs one frame before counting the ad line.
        Engine.Frame();
        Assert.Equal(1, Said("ConsoliAds interstitial, place 0"));
        Menu.More();
        Menu.Rate();
        Menu.NinjaWarLord();
        Menu.PrivacyPolicy();
        // The four buttons before ExitFromMain give one sound line each.
        Assert.Equal(4, Said("sound button plays"));
        Menu.ExitFromMain();
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void BackFromAPausedLevelOpensTheLevelSelectionWithThePopupOnce()
    {
        Load(1);
        Get<UIController>("UI").PauseGame();
        Get<UIController>("UI").GoToMainMenu();
        Engine.Run(1);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Leaving the paused level must set time running again.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("LevelSelection") && Shown("Popup") && !Shown("MainMenu") && !Shown("PlayItem"));
        Menu.BackToMM();
        Engine.Run(1.7f);
        Assert.True(Shown("MainMenu") && Shown("PlayItem"));
        // A plain reload afterwards opens the main menu with no popup.
        SceneManager.LoadScene(0);
        Engine.Run(1);
        Assert.False(Shown("Popup"));
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void HintsChangeEveryThreeSecondsInOrderWhileLoadingShows()
    {
        Load(0);
        Menu.loading.SetActive(true);
        var hints = Menu.loading.GetComponent<hintLoading>().hints;
        // A hint changes every three seconds: the first at 3.1 s, the second at 6.1 s.
        Engine.Run(3.1f);
        Assert.Equal(hints[0], Get<Text>("Hint").text);
        Engine.Run(3);
        Assert.Equal(hints[1], Get<Text>("Hint").text);
        // While the loading object is inactive the hint stays put.
        Menu.loading.SetActive(false);
        Engine.Run(3);
        Assert.Equal(hints[1], Get<Text>("Hint").text);
    }

    [Fact]
    public void HintsWrapToTheFirstAfterTheLast()
    {
        Load(0);
        Menu.loading.SetActive(true);
        var hints = Menu.loading.GetComponent<hintLoading>().hints;
        // The test expects the third hint at 12.1 s and the first again three seconds later, so
        // the sequence wraps to the start.
        Engine.Run(12.1f);
        Assert.Equal(hints[2], Get<Text>("Hint").text);
        Engine.Run(3);
        Assert.Equal(hints[0], Get<Text>("Hint").text);
    }
}
