/*
 * Builds each scene's objects in code at load time. Register maps scene names to builder methods.
 * Go, Make, Label and Btn create named objects with components and set fields on them, and each
 * builder joins those fields and buttons to script members. Btn adds its listener as a persistent
 * one, and gives each button a "Text" child showing its name, which is what Show prints and Find
 * matches.
 */
using System;
using Assets.Scripts.Enums;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, with the names, tags and wiring its scripts look up
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        // The names come from Consts.Maps; the nine level names are added by RegisterLevels.
        Engine.RegisterScene(Consts.Maps.MAIN_MENU, MainMenu);
        Engine.RegisterScene(Consts.Maps.LEVEL_LOADER_NAME, LevelLoaderScene);
        Engine.RegisterScene(Consts.Maps.LEVEL_CHOOSE_NAME, LevelChoose);
        Engine.RegisterScene(Consts.Maps.UPGRADE_NAME, Upgrade);
        RegisterLevels();
    }

    /// <summary>An object with a name, parent and components</summary>
    public static GameObject Go(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            // A child starts at its parent's origin. An object with no parent keeps its default
            // position until At moves it.
            go.transform.SetParent(parent);
            go.transform.localPosition = Vector3.zero;
        }
        // Components are added in the order listed.
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    public static T Make<T>(string name, Transform parent) where T : Component
    {
        // Returns the component itself, not the object that holds it.
        return Go(name, parent, typeof(T)).GetComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text)
    {
        var label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A button with a Text child, joined to a method as the inspector would</summary>
    public static Button Btn(string name, Transform parent, UnityAction call)
    {
        var button = Make<Button>(name, parent);
        // A null call leaves the button with no listener; some builders add one later.
        if (call != null) button.onClick.AddPersistentListener(call);
        // The label shows the button's own name, such as "Play".
        Label("Text", button.transform, name);
        return button;
    }

    private static GameObject MainCamera(params Type[] components)
    {
        var camera = Go("Main Camera", null, components);
        // The MainMenu tag lets Camera.main find this camera; Level then moves it from (0, 10, 0).
        camera.AddComponent<Camera>();
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 10, 0);
        return camera;
    }

    private static Transform Canvas()
    {
        var canvas = Go("Canvas", null);
        // Only a name and the GUI_CANVAS tag are given.
        canvas.tag = "GUI_CANVAS";
        return canvas.transform;
    }

    private static void MainMenu()
    {
        Go("MasterControl", null, typeof(MasterControl), typeof(GameSetUp));
        MainCamera(typeof(Animator), typeof(MenuCamera));
        var canvas = Canvas();
        var gui = Make<MainMenuGUI>("MainMenuGUI", canvas);
        var menu = Make<MenuScript>("Menu", canvas);
        Btn("Play", menu.transform, menu.Play);
        Btn("Options", menu.transform, gui.ShowOptions);
        Btn("Credits", menu.transform, menu.Credits);
        var options = Go("OptionsPanel", canvas);
        Label("Title", options.transform, "Options");
        // Back has a runtime listener only: it hides the options panel and shows the menu again.
        Btn("Back", options.transform, null).onClick.AddListener(() =>
        {
            options.SetActive(false);
            menu.gameObject.SetActive(true);
        });
        // Starts inactive, so Show and Find skip it until it is shown.
        options.SetActive(false);
        gui.MenuPanel = menu.transform;
        gui.OptionsPanel = options.transform;
    }

    private static void LevelLoaderScene()
    {
        MainCamera();
        var canvas = Canvas();
        var loader = Make<LevelLoader>("LevelLoader", canvas);
        loader.LoadingBar = Make<UILoadingBar>("LoadingBar", canvas).transform;
        loader.DebugText = Label("DebugText", canvas, string.Empty);
        Make<AdManager>("AdManager", null);
    }

    private static void LevelChoose()
    {
        MainCamera();
        var canvas = Canvas();
        var window = Make<LevelWndGUI>("LevelWnd", canvas);
        window.LevelPanel = Make<ToggleGroup>("LevelPanel", window.transform).transform;
        // The level button template, with stars, a number label and locked and unlocked parts.
        var level = Engine.Prefab(Go("Level", null, typeof(LevelBtnGui))).GetComponent<LevelBtnGui>();
        level.Star1 = Go("Star1", level.transform).transform;
        level.Star2 = Go("Star2", level.transform).transform;
        level.Star3 = Go("Star3", level.transform).transform;
        level.LevelNumberText = Label("Number", level.transform, string.Empty);
        level.UnlockedTranform = Make<Toggle>("Unlocked", level.transform).transform;
        level.LockedTransform = Go("Locked", level.transform).transform;
        window.LevelPrefab = level.transform;
        Btn("Accept", canvas, window.OnAcceptClick);
        Btn("Upgrade", canvas, window.ShowUpgradeMenu);
        Btn("MainMenu", canvas, window.ShowMainMenu);
    }

    private static void Upgrade()
    {
        MainCamera();
        var canvas = Canvas();
        var gui = Make<UpgradeMenuGui>("UpgradeMenu", canvas);
        gui.GemStatCount = Label("Gems", canvas, string.Empty);
        gui.MsgBox = MessageBox(canvas);
        Make<AdManager>("AdManager", null);
        // One row per turret type except None, 16 in all, each with a button such as "BuyCannon".
        foreach (TurretTypeEnum type in Enum.GetValues(typeof(TurretTypeEnum)))
        {
            if (type == TurretTypeEnum.None) continue;
            var row = Make<UpgradeGuiElement>(type.ToString(), canvas);
            row.UpgradeType = type;
            row.TurretName = type.ToString();
            Label("Text", row.transform, string.Empty);
            Go("Foreground", Btn("Buy" + type, row.transform, null).transform, typeof(Image));
        }
        Btn("Back", canvas, gui.ReturnToMapSelect);
        Btn("Ad", canvas, gui.ShowAd);
    }

    private static Transform MessageBox(Transform canvas)
    {
        var box = Go("MsgBox", canvas, typeof(UIWindow), typeof(MsgBox)).GetComponent<MsgBox>();
        // The label starts with fixed text about ads.
        box.TextBox = Label("Text", box.transform, "No ad can be shown now. Try again later.");
        Btn("Close", box.transform, box.Close);
        return box.transform;
    }
}
