// The game's two scenes, MainMenu and GamePlay, built in code as the Unity scenes hold them: the
// game's components on named objects, their reference fields filled, and what the scripts look up by
// child index, name or tag.
using System;
using System.Reflection;
using RVP;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Register hands EngineHost both builders; the helpers below create named children, switch objects
/// off, lay out rows and fill a component's unset public references, and the builders use them to
/// wire each controller to the objects it reads.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each scene goes in under its name together with a number, 1 for MainMenu and 2 for GamePlay.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("MainMenu", 1, BuildMainMenu);
        EngineHost.RegisterScene("GamePlay", 2, BuildGamePlay);
    }

    /// <summary>
    /// The new object keeps its default position until a caller sets it, as Row and the slot and
    /// card loops do.
    /// </summary>
    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Returns the added component rather than the object, so callers that need the object go
    /// through its gameObject, as the About text does.
    /// </summary>
    static T Child<T>(string name, Transform parent) where T : Component, new()
    {
        return Child(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Every argument must already be set, which is why each call comes after the Fill or
    /// assignment that created those objects.
    /// </summary>
    static void Off(params GameObject[] objects)
    {
        foreach (GameObject go in objects)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Child i is named name_(i+1) at x = i * step: 15 tracks with step 100 sit at x = 0, 100, ...
    /// 1400, while a step of 0 stacks all items at the origin.
    /// </summary>
    static Transform[] Row(string name, Transform parent, int count, float step)
    {
        Transform[] row = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            row[i] = Child(name + "_" + (i + 1), parent).transform;
            row[i].position = new Vector3(i * step, 0, 0);
        }
        return row;
    }

    /// <summary>Fills each unset GameObject, Transform, Text, Image and AudioSource field with a new child named after the field.</summary>
    static T Fill<T>(T component) where T : Component
    {
        // Only public instance fields are visited, and fields of any other type, such as arrays,
        // numbers or strings, are left for the caller to set.
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            // Fields already set keep their object, so builders assign fields like
            // vehicleSelectionCanvas or watchVideoButton before calling Fill to choose the object
            // or its name.
            if (field.GetValue(component) != null)
            {
                continue;
            }
            if (type == typeof(GameObject) || type == typeof(Transform))
            {
                GameObject go = Child(field.Name, component.transform);
                // The cast to object gives both branches of the conditional one type, so the field
                // gets the GameObject or its Transform to match its declared type.
                field.SetValue(component, type == typeof(GameObject) ? (object)go : go.transform);
            }
            else if (type == typeof(Text) || type == typeof(Image) || type == typeof(AudioSource))
            {
                GameObject go = Child(field.Name, component.transform);
                // The generic AddComponent is closed over the field's type at run time, so Text,
                // Image and AudioSource fields all go through one call.
                field.SetValue(component, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null));
            }
        }
        // Returning the component lets calls chain, as in Off(Fill(...).RewardPanel).
        return component;
    }

    static void BuildMainMenu()
    {
        GameObject menu = new GameObject("MainMenuCanvas");
        GameObject vehicleCanvas = new GameObject("VehicleSelectionCanvas");
        GameObject levelCanvas = new GameObject("LevelSelectionCanvas");

        MainMenuController main = menu.AddComponent<MainMenuController>();
        main.vehicleSelectionCanvas = vehicleCanvas;
        main.btnRemoveAds = Child("RemoveAds", menu.transform);
        Fill(main);
        // These panels exist only after Fill, and hiding them leaves the menu canvas showing its
        // main screen.
        Off(main.aboutUsScreen, main.SettingScreen, main.exitPanel, main.storepanel, main.unlockAllGamePanel);
        // Each link name in the text matches a hyperlinkName added to the HrefManager below.
        TextPic about = Child<TextPic>("AboutText", main.aboutUsScreen.transform);
        about.text = "Visit our <a href=website>website</a> or read our <a href=privacy>privacy policy</a>.";
        HrefManager links = about.gameObject.AddComponent<HrefManager>();
        links.hyperLinkDetails.Add(new HyperLinkDetails { hyperlinkName = "website", hyperlinkURL = "https://example.com" });
        links.hyperLinkDetails.Add(new HyperLinkDetails { hyperlinkName = "privacy", hyperlinkURL = "https://example.com/privacy" });

        VehicleSelectionController vehicles = vehicleCanvas.AddComponent<VehicleSelectionController>();
        vehicles.mainMenuCanvas = menu;
        vehicles.levelSelectionCanvas = levelCanvas;
        vehicles.watchVideoButton = Child("Vehicle", vehicleCanvas.transform);
        Fill(vehicles);
        Transform[] slots = { vehicles.positionLeftMost, vehicles.positionLeft, vehicles.positionMain, vehicles.positionRight, vehicles.positionRightMost };
        for (int i = 0; i < slots.Length; i++)
        {
            // The five slots land at x = (i - 2) * 4, that is -8, -4, 0, 4 and 8, so positionMain
            // sits at the origin.
            slots[i].position = new Vector3((i - 2) * 4, 0, 0);
        }
        foreach (GameObject bar in new[] { vehicles.acceleration, vehicles.controls, vehicles.strength, vehicles.fuel })
        {
            // Each of the four stat bars gets twelve children, Bar_1 to Bar_12, at x = 0 to 11.
            Row("Bar", bar.transform, 12, 1);
        }
        Child<Text>("InfoText", vehicles.infoDialog.transform);
        Off(vehicles.infoDialog, vehicles.watchVideoUnlockVehiclePanel, vehicles.noAdsAvailablePanel, vehicles.unlockAllVehiclesPanel, vehicles.SelectionSound);

        LevelSelectionController levels = levelCanvas.AddComponent<LevelSelectionController>();
        levels.vehicleSelectionCanvas = vehicleCanvas;
        levels.watchVideoButton = Child("Level", levelCanvas.transform);
        Fill(levels);
        levels.positionLeft.position = new Vector3(-6, 0, 0);
        levels.positionRight.position = new Vector3(6, 0, 0);
        // Cards 2 to 15 are reached by field name through reflection and moved to positionRight at
        // x = 6, while card_1 keeps its default position.
        for (int i = 2; i <= 15; i++)
        {
            ((GameObject)typeof(LevelSelectionController).GetField("card_" + i).GetValue(levels)).transform.position = levels.positionRight.position;
        }
        Off(levels.loadingScreen, levels.watchVideoPanel, levels.noAdsAvailablePanel);
        // Both canvases are switched off only after their contents are set up, so just the main
        // menu is active when the scene starts.
        Off(vehicleCanvas, levelCanvas);

        // The same manager and results pair is built again in GamePlay, so each scene has its own.
        Off(Fill(new GameObject("RewardedVideoManger").AddComponent<RewardedVideoManger>()).RewardPanel);
        new GameObject("InAppResults").AddComponent<InAppResults>();

        GameObject decor = new GameObject("SpriteMaskDecor");
        SpriteMaskExample06Rotator rotator = decor.AddComponent<SpriteMaskExample06Rotator>();
        rotator.clockwise = new[] { Child("GearClockwise", decor.transform).transform };
        rotator.counterclockwise = new[] { Child("GearCounterclockwise", decor.transform).transform };
        decor.AddComponent<SpriteMaskExample06Scaller>().target = Child("PulsingMask", decor.transform).transform;
        SpriteMaskExample06Translator translator = decor.AddComponent<SpriteMaskExample06Translator>();
        translator.target = Child("SlidingMask", decor.transform).transform;
        translator.target.position = new Vector3(1, 1, 0);
        translator.max = new Vector2(2, 0);
    }

    static void BuildGamePlay()
    {
        new GameObject("GameDelegates").AddComponent<GameDelegates>();
        new GameObject("LevelDelegates").AddComponent<LevelDelegates>();
        new GameObject("VehicleDelegates").AddComponent<VehicleDelegates>();
        // The lambdas that SoundDelegate's Awake sets read its source fields when they are called,
        // so filling the fields after AddComponent still reaches the new sources.
        Fill(new GameObject("SoundDelegate").AddComponent<SoundDelegate>());

        // Before GPUIController: its Start logs the level that LevelController's Start reads.
        GameObject levelRoot = new GameObject("LevelController");
        LevelController level = levelRoot.AddComponent<LevelController>();

        GameObject hud = new GameObject("GPUIController");
        GPUIController ui = hud.AddComponent<GPUIController>();
        ui.watchVideoButton = Child("Respawn", hud.transform);
        Fill(ui);
        Child<Text>("TimerText", ui.timer.transform);
        Child<Text>("CoinText", ui.coinBar.transform);
        Child<Image>("FuelFill", ui.fuelBar.transform);
        Child<Image>("DamageFill", ui.damageBar.transform);
        // The three Item children share x = 0 because the step is 0, and the level-fail dialog
        // below gets seven the same way.
        Row("Item", ui.objectiveDialog.transform, 3, 0);
        Child<Text>("ObjectiveText", ui.objectiveDialog.transform);
        Row("Item", ui.levelFailDialog.transform, 7, 0);
        // All of these HUD objects start hidden.
        Off(ui.pauseDialog, ui.rateUsDialog, ui.objectiveDialog, ui.levelFailDialog, ui.levelCompleteDialog, ui.timeOverScreen, ui.fuelEndedScreen,
            ui.gameControls, ui.gameControlsSqaudBike, ui.timer, ui.fuelBar, ui.damageBar, ui.dangerBar_Deactive, ui.dangerBar_Active, ui.coinBar,
            ui.dangerImageScreen, ui.watchVideoPanel, ui.noAdAvailablePanel, ui.unlockAllGamePanel);

        ui.LevelControllerHandler = level;
        // Worked through: levels 5, 10 and 15 are spy levels and 7 and 14 criminal levels, with no
        // level both before 35; levels 3, 6, 9, 12 and 15 have two customers, so level 15 reads
        // "Level 15: pick up 2 customers and shake off the spy before the time runs out."
        for (int n = 1; n <= 15; n++)
        {
            GameObject levelN = Child("Level_" + n, levelRoot.transform);
            LevelModel model = levelN.AddComponent<LevelModel>();
            model.isSpy = n % 5 == 0;
            model.isCriminal = n % 7 == 0;
            model.isCustomer = !model.isSpy && !model.isCriminal;
            model.numOfCustomer = n % 3 == 0 ? 2 : 1;
            model.levelText = "Level " + n + ": pick up " + model.numOfCustomer + (model.numOfCustomer == 1 ? " customer" : " customers")
                + (model.isSpy ? " and shake off the spy" : model.isCriminal ? " and escape the criminal" : "") + " before the time runs out.";
            Child("Environment", levelN.transform);
            Transform pickups = Child("PickupPoints", levelN.transform).transform;
            Transform drops = Child("DropPoints", levelN.transform).transform;
            for (int c = 1; c <= model.numOfCustomer; c++)
            {
                GameObject pickup = Child("Pickup_" + c, pickups);
                // Each pickup gives 60 + 5n seconds, from 65 on level 1 to 135 on level 15.
                pickup.AddComponent<PointModel>().numSec = 60 + 5 * n;
                pickup.AddComponent<PointTrigger>();
                pickup.AddComponent<BoxCollider>();
                GameObject drop = Child("Drop_" + c, drops);
                // With isDropPoint set, a Bike entering raises ReachedDestination instead of
                // ReachedCustomer.
                drop.AddComponent<PointTrigger>().isDropPoint = true;
                drop.AddComponent<BoxCollider>();
            }
        }
        level.levelTracks = Array.ConvertAll(Row("Track", new GameObject("Tracks").transform, 15, 100), t => t.gameObject);
        level.levelLoadFadeObj = new GameObject("LevelLoadFade");
        level.levelLoadFadeObj.AddComponent<LevelLoadFade>();
        level.TrafficJam = new GameObject("TrafficJam");
        level.TrafficJam2 = new GameObject("TrafficJam2");

        GameObject zone = new GameObject("RespawnZone");
        zone.AddComponent<BoxCollider>();
        RespawnHandler respawn = zone.AddComponent<RespawnHandler>();
        respawn.rateUs = ui.rateUsDialog;
        respawn.gameControls = ui.gameControls;
        respawn.gameControlsSqaudBike = ui.gameControlsSqaudBike;
        // Spawn points use the same layout as the tracks: 15 children, 100 apart along x.
        respawn.respawnpoints = Row("SpawnPoint", new GameObject("SpawnPoints").transform, 15, 100);

        GameObject[] bikes = new GameObject[4];
        for (int i = 0; i < bikes.Length; i++)
        {
            // The "Bike" tag is what PointTrigger checks with CompareTag.
            bikes[i] = new GameObject("Bike_" + (i + 1)) { tag = "Bike" };
            bikes[i].AddComponent<Rigidbody>();
            bikes[i].AddComponent<BoxCollider>();
            bikes[i].AddComponent<Motor>();
            bikes[i].AddComponent<PlayerScript>();
            bikes[i].AddComponent<BikeStuckHandler>();
            bikes[i].AddComponent<BikeAnimation>();
            bikes[i].AddComponent<MotorCycleTilter>().mainBody = Child("Body", bikes[i].transform).transform;
        }
        // All bikes start off, and SetVehicle later activates the one at index CurrentTaxi - 1,
        // which is Bike_1 when nothing is saved.
        Off(bikes);
        VehicleManagerController vehicles = Fill(new GameObject("VehicleManagerController").AddComponent<VehicleManagerController>());
        // Arrays are outside what Fill sets, so the bike list is assigned by hand.
        vehicles.vehicles = bikes;
        Off(vehicles.bikeCustomers, vehicles.otherVehicle, vehicles.destinationMarker);

        new GameObject("CheckPointManager").AddComponent<CheckPointManager>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject checkPoint = new GameObject("CheckPoint_" + i);
            checkPoint.AddComponent<BoxCollider>();
            // Fill creates each checkpoint's respawn point, which then sits at z = 50, 100 or 150.
            Fill(checkPoint.AddComponent<CheckPointPair>()).respawnPoint.transform.position = new Vector3(0, 0, i * 50);
        }

        GameObject cameraGO = new GameObject("BikeCamera");
        cameraGO.AddComponent<Camera>();
        BikeCamera bikeCamera = cameraGO.AddComponent<BikeCamera>();
        new GameObject("RCC_Camera").AddComponent<RCC_Camera>();
        // The tag lets this camera be found by tag, and it starts disabled.
        new GameObject("ActionCamera") { tag = "actionCamera" }.AddComponent<Camera>().enabled = false;

        GameObject action = new GameObject("ActionCameraTrigger");
        action.AddComponent<BoxCollider>();
        action.AddComponent<ActionCameraActive>();
        GameObject traffic = new GameObject("TrafficTrigger");
        traffic.AddComponent<BoxCollider>();
        TraficTrigger warning = traffic.AddComponent<TraficTrigger>();
        warning.TriggerText = Child("TrafficWarning", traffic.transform);
        // The warning text is set before its object is hidden.
        warning.TriggerText.AddComponent<Text>().text = "Heavy traffic ahead!";
        Off(warning.TriggerText);
        GameObject stunt = new GameObject("StuntTrigger");
        stunt.AddComponent<BoxCollider>();
        // StuntCam on this camera pulls the view back to stuntDistance for stuntSeconds.
        stunt.AddComponent<stuntTrigger>().cam = bikeCamera;

        GameObject dot = new GameObject("DestinationDot");
        // With no culling, the Renderer counts as visible whenever it is enabled and its object is
        // active in the hierarchy.
        dot.AddComponent<Renderer>();
        dot.AddComponent<DotManager>();

        Off(Fill(new GameObject("RewardedVideoManger").AddComponent<RewardedVideoManger>()).RewardPanel);
        new GameObject("InAppResults").AddComponent<InAppResults>();

        // Created last: its Start raises the delegates that the objects above subscribe to in theirs.
        new GameObject("GameManagerController").AddComponent<GameManagerController>();
    }
}
