using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds scene 0 (the main menu) and scenes 1 to 10 (the levels) with the
/// objects that the scripts' fields name.
/// </summary>
public static class Scenes
{
    public static void Build(int index)
    {
        var ads = Add<AdsManager>("Ads");
        ads.AdmobAppId = "admob-app";
        ads.AdmobInterstitialId = "admob-interstitial";
        ads.AdmobBannerId = "admob-banner";
        ads.AdMobBannerLargeID = "admob-banner-large";
        if (index == 0) Menu();
        else Level(index);
    }

    static void Menu()
    {
        var menu = Add<MainMenuController>("Menu");
        menu.gameObject.AddComponent<AudioSource>();
        menu.Button_Sound = new AudioClip("button");
        menu.MMItems = new[] { "PlayItem", "SettingsItem", "ExitItem" }.Select((n, i) =>
        {
            var item = Tween(n);
            item.AddComponent<PlayUIAnim>().delay = 0.2f * (i + 1);
            return item;
        }).ToArray();
        menu.MMPanel = Make("MainMenu");
        menu.LSItems = new GameObject[0];
        menu.LSPanel = Make("LevelSelection", false);
        menu.FadePanel = Tween("Fade");
        menu.allLevels = Enumerable.Range(1, 10).Select(n =>
        {
            var button = Add<Button>("Level" + n);
            button.interactable = false;
            return button.gameObject;
        }).ToArray();
        menu.loading = Make("Loading", false);
        var hints = menu.loading.AddComponent<hintLoading>();
        hints.hints = new[] { "Pick a car's lock before you get in.", "Park at a car stop to get out.", "Hold the work button until the bar is full." };
        hints.hint_text = Add<Text>("Hint").gameObject;
        hints.hintsIndex = -1;
        hints.isLinear = true;
        menu.SettingsPanel = Tween("Settings");
        menu.lowQ = Add<Button>("LowQ");
        menu.highQ = Add<Button>("HighQ");
        menu.gameObject.AddComponent<PopupScript>().popup = Tween("Popup");
        Add<Exit>("Exit");
    }

    static void Level(int index)
    {
        var gm = Add<GameManager>("GameManager");
        var cutScenes = gm.gameObject.AddComponent<CutSceneManager_New>();
        var ui = Add<UIController>("UI");
        ui.gameObject.AddComponent<AudioSource>();
        ui.buttonPress = new AudioClip("button");
        gm.uicontroller = ui;
        gm.lockpickCount = 2;
        gm.player = Make("Player", true, "Player");
        gm.player.AddComponent<Collider>();
        gm.player.AddComponent<vThirdPersonInput>();
        gm.player_Cam = Make("PlayerCamera");
        gm.player_Cam.AddComponent<Camera>().enabled = false;
        gm.minimapCam = Make("Minimap");
        if (index == 2)
        {
            cutScenes.hasCutscene = true;
            cutScenes.cutScenes = new[] { Make("Cutscene1", false), Make("Cutscene2", false) };
            cutScenes.cutSceneTimes = new[] { 2f, 2f };
        }
        ui.controls = Make("Controls");
        ui.InGameUI = Make("InGameUI");
        ui.vehicleControls = Make("VehicleControls", false);
        ui.steerUI_Car = Make("SteeringWheel");
        ui.buttonUI_Car = Make("CarButtons", false);
        ui.LevelCompletePanel = Tween("LevelComplete");
        ui.LevelFailedPanel = Tween("LevelFailed");
        ui.PausePanel = Tween("Pause");
        ui.FadePanel = Tween("Fade");
        ui.loadingPanel = Make("Loading", false);
        ui.Tutorial_Intro_Panel = Tween("Intro");
        ui.lockPick_Count_UI = Add<Text>("LockPickCount").gameObject;
        ui.SummaryPoint = Make("SummaryPoint");
        ui.InventoryPanel = Tween("Inventory");
        ui.Detail_Section = new[] { Add<Image>("Detail1"), Add<Image>("Detail2") };
        ui.InteractionButton = Make("Interaction", false);
        ui.LB_LoadingBarBG = Make("LoadingBar", false);
        ui.LB_LoadingBarImage = Add<Image>("LoadingBarFill");

        var car = Make("Car", true, "PlayerCar");
        car.transform.parent = Make("CarParent").transform;
        car.transform.parent.gameObject.AddComponent<AudioSource>().clip = new AudioClip("door");
        car.AddComponent<Collider>();
        car.AddComponent<AudioSource>().clip = new AudioClip("unlock");
        var enterCar = car.AddComponent<EnterCar>();
        enterCar.carCamera = Make("CarCamera", false);
        enterCar.carCamera.AddComponent<Camera>();
        enterCar.carCamera.AddComponent<AudioListener>();
        ui.EnterCarDoor_UI = Door("EnterCarDoor", car, true);
        ui.EnterCarDoor_UI.AddComponent<Button>().interactable = false;
        ui.ExitCarDoor_UI = Door("ExitCarDoor", car, false);
        ui.LockPick_UI = Door("LockPick", car, true);
        Add<CarStop>("CarStop").carDoorButton = ui.ExitCarDoor_UI;

        var table = Add<InteractableObject>("Table");
        table.audioS = table.gameObject.AddComponent<AudioSource>();
        table.audioS.clip = new AudioClip("working");
        Add<SC_Manager>("SC_Manager").rateUsPanel = Make("RateUs", false);
    }

    static GameObject Make(string name, bool shown = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.SetActive(shown);
        return o;
    }

    static T Add<T>(string name) where T : Component, new() => Make(name).AddComponent<T>();

    static GameObject Tween(string name)
    {
        var o = Make(name, false);
        o.AddComponent<EasyTween>();
        return o;
    }

    static GameObject Door(string name, GameObject car, bool shown)
    {
        var o = Make(name, shown);
        o.AddComponent<CarDoorButton>().currentCar = car;
        return o;
    }
}
