/*
 * Runs the level scenes and checks the UI controller and game manager: time freezing, intro and
 * cutscene panels, the hold-to-work bar, pause, level unlocking and scene changes. Each test reads
 * Time.timeScale, which objects are active, saved preferences and the log after simulated time, so
 * the waits encode the durations the scripts are expected to use.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

public class LevelTests
{
    /// <summary>
    /// Looked up by name on each use, so after a reload these resolve to the new scene's objects.
    /// </summary>
    UIController UI => Get<UIController>("UI");
    GameManager GM => Get<GameManager>("GameManager");

    [Fact]
    public void LevelOpensFrozenOnItsIntroAndClosingItRunsTime()
    {
        Load(1);
        Engine.Run(0.1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("CarButtons") && !Shown("SteeringWheel") && Shown("Fade") && Shown("Intro"));
        Assert.True(Get<Camera>("PlayerCamera").enabled);
        Assert.Equal(2, Said("Android currentActivity.ShowBannerAd()"));
        GM.CloseIntroPanel();
        Assert.False(Shown("Intro"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LevelTwoPlaysItsCutscenesInTurnThenRunsTime()
    {
        Load(2);
        Engine.Run(0.1f);
        Assert.True(Shown("Cutscene1") && !Shown("Cutscene2") && !Shown("Intro"));
        // About two seconds per cutscene: the second has replaced the first by 2.1 s and is gone
        // by 4.1 s, when time runs again.
        Engine.Run(2);
        Assert.True(Shown("Cutscene2") && !Shown("Cutscene1"));
        Assert.Equal(0f, Time.timeScale);
        Engine.Run(2);
        Assert.False(Shown("Cutscene2"));
        Assert.True(Get<Camera>("PlayerCamera").enabled);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HoldingAtTheWorkTableFillsTheBarAndCompletesTheLevel()
    {
        Load(1);
        GM.CloseIntroPanel();
        Engine.Trigger(GameObject.Find("Table"), GameObject.Find("Player"), true);
        Assert.True(Shown("Interaction"));
        GM.InteractionButton(true);
        // The bar is still filling at 4.9 s and the level completes by 5.1 s, so a full hold takes
        // about five seconds.
        Engine.Run(4.9f);
        Assert.True(Shown("LoadingBar") && !Shown("LevelComplete"));
        Engine.Run(0.2f);
        Assert.True(Shown("LevelComplete") && !Shown("LoadingBar") && !Shown("Interaction"));
        Assert.Equal(1, Said("sound working stops"));
    }

    [Fact]
    public void LettingGoEarlyDrainsAndHidesTheBar()
    {
        Load(1);
        GM.CloseIntroPanel();
        Engine.Trigger(GameObject.Find("Table"), GameObject.Find("Player"), true);
        GM.InteractionButton(true);
        Engine.Run(2.5f);
        // Released at 2.5 s, the bar is still shown 0.2 s later and gone 0.7 s later, so it drains
        // rather than vanishing at once.
        GM.InteractionButton(false);
        Engine.Run(0.2f);
        Assert.True(Shown("LoadingBar"));
        Engine.Run(0.5f);
        Assert.False(Shown("LoadingBar"));
        Assert.Equal(1, Said("sound working stops"));
        Engine.Trigger(GameObject.Find("Table"), GameObject.Find("Player"), false);
        Assert.False(Shown("Interaction"));
    }

    [Fact]
    public void PauseFreezesAndShowsAdsAndResumeUndoesIt()
    {
        Load(1);
        GM.CloseIntroPanel();
        UI.PauseGame();
        Engine.Run(0.1f);
        Assert.True(Shown("Pause") && !Shown("Controls") && !Shown("Minimap") && !Shown("SummaryPoint"));
        Assert.Equal(0f, Time.timeScale);
        // The stub's PauseGame(0) sets lockInput, so true here means the character's input was
        // locked.
        Assert.True(GM.player.GetComponent<vThirdPersonInput>().lockInput);
        Assert.Equal(1, Said("ConsoliAds interstitial, place 3"));
        UI.ResumeGame();
        Assert.True(!Shown("Pause") && Shown("Controls") && Shown("Minimap"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GM.player.GetComponent<vThirdPersonInput>().lockInput);
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextLevelAndLevelFailedShowsItsPanel()
    {
        Load(4);
        UI.LevelComplete();
        Engine.Run(0.1f);
        Assert.True(Shown("LevelComplete") && Shown("RateUs"));
        Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
        UI.LevelFailed();
        Engine.Run(0.1f);
        Assert.True(Shown("LevelFailed"));
        // Two place-4 lines are expected after both the complete and the failed panels.
        Assert.Equal(2, Said("ConsoliAds interstitial, place 4"));
    }

    [Fact]
    public void CompletingTheLastLevelUnlocksNothingPastTen()
    {
        // Completing level ten must leave the saved count at ten rather than eleven.
        Load(10);
        PlayerPrefs.SetInt("LevelsUnlocked", 10);
        UI.LevelComplete();
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));
    }

    [Fact]
    public void NextLevelLoadsAndReturnsToTheLevelSelection()
    {
        Load(1);
        UI.LoadNextLevel();
        // The loading panel shows by 3.1 s and scene 0 is active by 5.1 s; the next tenth lets the
        // menu open the level selection with its popup.
        Engine.Run(3.1f);
        Assert.True(Shown("Loading"));
        Engine.Run(2);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(0.1f);
        Assert.True(Shown("LevelSelection") && Shown("Popup"));
    }

    [Fact]
    public void NextLevelFromTheLastTakesTheGameFinishRoute()
    {
        Load(10);
        UI.LoadNextLevel();
        Engine.Run(3.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // No line containing log: Loading 1 may appear on this route.
        Assert.Equal(0, Said("log: Loading 1"));
    }

    [Fact]
    public void RestartLoadsTheSameLevelAgain()
    {
        Load(3);
        GM.CloseIntroPanel();
        // Restart reloads scene 3, which opens frozen on its intro again even though the intro had
        // been closed.
        UI.Restart();
        Engine.Run(0.1f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Shown("Intro"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void EveryDriveInputPressSwitchesTheControls()
    {
        Load(1);
        Engine.Run(0.1f);
        UI.ChangeDriveInput();
        Assert.True(Shown("SteeringWheel") && !Shown("CarButtons"));
        // A second press toggles back, so the state depends only on how many presses were made.
        UI.ChangeDriveInput();
        Assert.True(Shown("CarButtons") && !Shown("SteeringWheel"));
    }

    [Fact]
    public void InventoryFreezesTimeAndDetailPanelsClose()
    {
        Load(1);
        GM.CloseIntroPanel();
        UI.OpenCloseInventory();
        Assert.True(Shown("Inventory"));
        Assert.Equal(0f, Time.timeScale);
        UI.OpenCloseInventory();
        Assert.False(Shown("Inventory"));
        Assert.Equal(1f, Time.timeScale);
        UI.CloseAllDetailPanels();
        Assert.False(Shown("Detail1") || Shown("Detail2"));
    }
}
