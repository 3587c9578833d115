/*
 * Builds the map shared by scenes Lvl1 to Lvl9. Level places a camera, a 40 by 40 terrain,
 * managers, three waves, two spawns, two waypoints and a home tower along the line z = 20, plus
 * two tower spots on either side of it and the canvas UI. At, Tagged and Sphere change an object
 * and hand back the object or its collider, so calls can nest. Template objects are passed through
 * Engine.Prefab and stored in fields that expect prefabs, such as enemy, turret and menu
 * templates. Level reads Engine.SceneName, so tips appear only in Lvl1.
 */
using System;
using Assets.Scripts.Enemy;
using Assets.Scripts.Enums;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The one map that Lvl1 to Lvl9 share: a road from two spawns past two tower spots to the home tower
/// </summary>
public static partial class Scenes
{
    private static void RegisterLevels()
    {
        // All nine names share one builder; the only difference between them is the SceneName
        // check in Level.
        for (var number = 1; number <= 9; number++) Engine.RegisterScene("Lvl" + number, Level);
    }

    /// <summary>
    /// Sets the world position and returns the same object, so it can wrap a Go call.
    /// </summary>
    private static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    private static GameObject Tagged(GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// Adds a new sphere collider each time and returns the collider, not the object.
    /// </summary>
    private static SphereCollider Sphere(GameObject go, float radius, bool trigger)
    {
        var collider = go.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        return collider;
    }

    /// <summary>
    /// Made with no parent, then handed to Engine.Prefab; callers store the result in prefab
    /// fields.
    /// </summary>
    private static GameObject Template(string name, params Type[] components)
    {
        return Engine.Prefab(Go(name, null, components));
    }

    private static void Level()
    {
        // The camera starts at (20, 30, 20), above the middle of the 40 by 40 terrain made below.
        var move = At(MainCamera(typeof(MouseMoveEgde), typeof(TouchMove)), 20, 30, 20).GetComponent<TouchMove>();
        move.XSpeed = move.YSpeed = 0.2f;
        move.ZoomSpeedModifier = 4;
        var terrain = Tagged(Go("Terrain", null, typeof(Terrain), typeof(MapBounds)), "TERRAIN");
        // The terrain's height is zero; only its 40 by 40 extent is set.
        terrain.GetComponent<Terrain>().terrainData.size = new Vector3(40, 0, 40);
        Go("EventSystem", null, typeof(EventSystem));
        var canvas = Canvas();

        Go("LevelStats", null, typeof(LevelStats));
        Go("LevelPrices", null, typeof(LevelPrices));
        Go("UpgradePrices", null, typeof(UpgradePrices));
        Go("Clicker", null, typeof(Clicker));
        Go("EnemyLevelManager", null, typeof(EnemyLevelManager));
        // VictoryWindow is a template, stored for the governor to use.
        var governor = Make<MapGovernor>("MapGovernor", null);
        governor.VictoryWindow = VictoryWindow();
        var enemies = Make<EnemyManager>("EnemyManager", null);
        // The bug moves at speed 2 and the bat at 2.5.
        enemies.BugGreen = Enemy("BugGreen", EnemyEnum.BugGreen, 2f);
        enemies.BatBlue = Enemy("BatBlue", EnemyEnum.BatBlue, 2.5f);
        var gui = Make<GuiMasterControl>("GuiMasterControl", null);
        gui.TowerBuyGuiPrefab = TowerMenu();
        // The wave caller template gets a "Text" child that reads "Call wave".
        gui.WaveCallerGuiPrefab = Template("WaveCaller", typeof(Button), typeof(WaveCaller), typeof(GuiFixPosition)).transform;
        Label("Text", gui.WaveCallerGuiPrefab, "Call wave");

        // Each Wave call adds another configurator to this one object, in this order. The third
        // wave mixes 2 bugs and 2 bats, with health modifier 120 and cash 40.
        var waves = Tagged(Go("Waves", null), "WAVE_HOLDER");
        Wave(waves, 4, EnemyEnum.BugGreen, 0, EnemyEnum.None, 60, 20);
        Wave(waves, 4, EnemyEnum.BatBlue, 0, EnemyEnum.None, 90, 20);
        Wave(waves, 2, EnemyEnum.BugGreen, 2, EnemyEnum.BatBlue, 120, 40);
        // Two spawns at z 18 and 22 on x = 2, on either side of the road line z = 20, where the
        // Marker sits.
        At(Tagged(Go("Spawn", null, typeof(EnemySpawn)), "SPAWN_CALLER_MARK"), 2, 0, 18);
        At(Tagged(Go("Spawn", null, typeof(EnemySpawn)), "SPAWN_CALLER_MARK"), 2, 0, 22);
        // Waypoints at x 12 and 24 and the home tower at x 36 get trigger spheres of radius 1, 1
        // and 1.5.
        Sphere(At(Tagged(Go("WayPoint", null, typeof(WayPoint), typeof(MeshRenderer)), "NAV_POINT"), 12, 0, 20), 1, true);
        Sphere(At(Tagged(Go("WayPoint", null, typeof(WayPoint), typeof(MeshRenderer)), "NAV_POINT"), 24, 0, 20), 1, true);
        Sphere(At(Tagged(Go("HomeTower", null, typeof(HomeTower)), "MAIN_TOWER"), 36, 0, 20), 1.5f, true);
        // Machine gun: 30 damage with instant hits. Cannon: 60 damage with projectiles.
        var machineGun = Turret("MachineGun", 30, TurretFireType.Instant);
        var cannon = Turret("Cannon", 60, TurretFireType.Projectile);
        // Spots at (16, 24) and (28, 16), one on each side of the road; both share the two turret
        // templates.
        TowerSpot(16, 24, machineGun, cannon);
        TowerSpot(28, 16, machineGun, cannon);

        var stats = Make<GuiStats>("GuiStats", canvas);
        stats.MoneyText = Label("Cash", stats.transform, string.Empty);
        stats.CurrentHealth = Label("Hp", stats.transform, string.Empty);
        stats.HealthBar = Go("HpBar", stats.transform, typeof(UIUnitFrame_Bar)).transform;
        // Tagged FAILED_WND, with a "Level failed" label.
        var failed = Tagged(Go("FailedWindow", canvas, typeof(UIWindow)), "FAILED_WND");
        Label("Text", failed.transform, "Level failed");
        // Built before the failed window's MainMenu button, because that button is joined to
        // options.ReturnToMainMenu.
        var options = OptionsWindow(canvas);
        Btn("MainMenu", failed.transform, options.ReturnToMainMenu);
        var optionsButton = Go("OptionsButton", canvas, typeof(Button), typeof(OptionsBtn));
        optionsButton.GetComponent<OptionsBtn>().SettingsWindow = options.transform;
        Label("Text", optionsButton.transform, "Options");
        Go("Fps", canvas, typeof(Text), typeof(FpsCounter));
        MessageBox(canvas);
        // Tips exist only in Lvl1.
        if (Engine.SceneName == "Lvl1") Tips(canvas);
        Go("DebugText", canvas, typeof(Text), typeof(DebugHelper));
        Go("DebugIndicator", canvas, typeof(Image), typeof(DebugIndicator));
        At(Go("Marker", null, typeof(MeshRenderer), typeof(OnStartInvisible)), 2, 0, 20);
        // The water sits at (20, -1, 36), one unit below the ground, with a single WaterTile
        // child.
        Go("WaterTile", At(Go("Water", null, typeof(PlanarReflection), typeof(WaterBase)), 20, -1, 36).transform, typeof(MeshRenderer), typeof(WaterTile));
    }

    private static void Tips(Transform canvas)
    {
        var tips = Make<FirstLevelTips>("FirstLevelTips", canvas);
        tips.ClickHereToBuildArrow = Label("ClickHereToBuildArrow", tips.transform, "Here").transform;
        tips.ClickHereToBuildGui = Label("ClickHereToBuildGui", tips.transform, "Click a tower spot").transform;
        tips.BuildTower = Label("BuildTower", tips.transform, "Build a tower").transform;
        tips.BuildTurretGui = Label("BuildTurretGui", tips.transform, "Build a turret on it").transform;
        tips.SendWaveGui = Label("SendWaveGui", tips.transform, "Call the wave").transform;
        // Only the first two tips are visible at start; the other three start hidden.
        tips.BuildTower.gameObject.SetActive(false);
        tips.BuildTurretGui.gameObject.SetActive(false);
        tips.SendWaveGui.gameObject.SetActive(false);
    }

    private static void Wave(GameObject holder, int count1, EnemyEnum type1, int count2, EnemyEnum type2, int health, int cash)
    {
        // Each call adds a new component, so one holder can carry several waves.
        var wave = holder.AddComponent<EnemyWaveConfigurator>();
        wave.EnemyCount1 = count1;
        wave.EnemyType1 = type1;
        wave.EnemyCount2 = count2;
        wave.EnemyType2 = type2;
        wave.EnemyHeathModifier = health;
        wave.WaveCash = cash;
    }

    private static Transform Enemy(string name, EnemyEnum type, float speed)
    {
        // Tagged ENEMY_TAG, with a non-trigger sphere of radius 0.5.
        var enemy = Tagged(Template(name, typeof(EnemyScript), typeof(Animator), typeof(EnemyHealth)), "ENEMY_TAG");
        Sphere(enemy, 0.5f, false);
        var script = enemy.GetComponent<EnemyScript>();
        script.EnemyType = type;
        script.Speed = speed;
        // Every enemy built here has a banish cost of 200.
        script.BanishCost = 200;
        // The health bar template is red and 100 by 10, so Show prints it as "image red width
        // 100".
        var bar = Template("HealthBar", typeof(Image), typeof(GuiFixPosition)).GetComponent<Image>();
        bar.color = Color.red;
        bar.rectTransform.sizeDelta = new Vector2(100, 10);
        enemy.GetComponent<EnemyHealth>().HealthBarPrefab = bar;
        return enemy.transform;
    }

    private static Transform Turret(string name, float damage, TurretFireType fireType)
    {
        var turret = Template(name, typeof(TurretScript), typeof(ParticleSystem)).GetComponent<TurretScript>();
        // Each turret template gets a child named "Turret".
        Go("Turret", turret.transform);
        turret.Damage = damage;
        // Both turrets reload in 500 ms, reach 10 units and rotate at speed 10.
        turret.ReloadTimeMs = 500;
        turret.Range = 10;
        turret.RotationSpeed = 10;
        turret.FireType = fireType;
        // Only projectile turrets get a spawn point one unit up and a "Shell" template that moves
        // at speed 20.
        if (fireType == TurretFireType.Projectile)
        {
            turret.ProjectileSpawn = At(Go("ProjectileSpawn", turret.transform), 0, 1, 0).transform;
            turret.Projectile = Template("Shell", typeof(ProjectileScript)).transform;
            turret.Projectile.GetComponent<ProjectileScript>().Speed = 20;
        }
        return turret.transform;
    }

    private static void TowerSpot(float x, float z, Transform machineGun, Transform cannon)
    {
        var spot = At(Go("TowerSpot", null, typeof(TowerScript), typeof(TowerBuilder), typeof(TurretBuilder)), x, 0, z);
        // A non-trigger sphere of radius 1.5, the spot's body in the world.
        Sphere(spot, 1.5f, false);
        Go("EmptyPrefab", spot.transform);
        // At sets the world position, so TurretSpawn sits at (x, 2, z), two units above the spot.
        At(Go("TurretSpawn", spot.transform), x, 2, z);
        var tower = spot.GetComponent<TowerBuilder>();
        // Six distinct empty templates, one per tower kind and level.
        tower.TowerWood1 = Template("WoodTower1").transform;
        tower.TowerWood2 = Template("WoodTower2").transform;
        tower.TowerWood3 = Template("WoodTower3").transform;
        tower.TowerStone1 = Template("StoneTower1").transform;
        tower.TowerStone2 = Template("StoneTower2").transform;
        tower.TowerStone3 = Template("StoneTower3").transform;
        var turrets = spot.GetComponent<TurretBuilder>();
        // All three levels point to the same template, so an upgraded turret uses the same prefab
        // as level 1.
        turrets.MachineGunPrefabL1 = turrets.MachineGunPrefabL2 = turrets.MachineGunPrefabL3 = machineGun;
        turrets.CannonPrefabL1 = turrets.CannonPrefabL2 = turrets.CannonPrefabL3 = cannon;
    }

    /// <summary>The menu over a selected tower spot</summary>
    private static Transform TowerMenu()
    {
        var menu = Template("TowerMenu", typeof(GuiTowerScript), typeof(GuiFixPosition)).GetComponent<GuiTowerScript>();
        menu.TowerBuyPanel = Go("TowerBuyPanel", menu.transform, typeof(GuiTowerBuyMenu)).transform;
        // Each buy button gets a price label child named "txtPrice"; the upgrade button's label
        // below is named "TxtPrice".
        Label("txtPrice", Btn("BtnWoodTower", menu.TowerBuyPanel, null).transform, string.Empty);
        Label("txtPrice", Btn("BtnStoneTower", menu.TowerBuyPanel, null).transform, string.Empty);
        menu.TowerUpgradePanel = Go("TowerUpgradePanel", menu.transform, typeof(GuiUpgradeTower)).transform;
        Label("TxtPrice", Btn("BtnUprTower", menu.TowerUpgradePanel, null).transform, string.Empty);
        menu.TurretBuyPanel = Go("TurretBuyPanel", menu.transform).transform;
        // Tesla gets a build element but no button field on the buy menu below.
        foreach (var type in new[] { TurretTypeEnum.Machinegun, TurretTypeEnum.Cannon, TurretTypeEnum.Tesla })
        {
            Make<TurretBuildElementGui>(type.ToString(), menu.TurretBuyPanel).BuyType = type;
            // Find looks up the element made just above by its type name, and gives it a Button
            // with a "Foreground" image.
            Go("Foreground", Btn("Button", menu.TurretBuyPanel.Find(type.ToString()), null).transform, typeof(Image));
        }
        // Added after the elements and before the two buttons it refers to.
        var buyMenu = menu.TurretBuyPanel.gameObject.AddComponent<GuiTurretBuyMenu>();
        buyMenu.MachineGunBtn = Btn("BtnMachineGun", menu.TurretBuyPanel, null);
        buyMenu.CannonBtn = Btn("BtnCannon", menu.TurretBuyPanel, null);
        var upgrade = Make<TurretUpgradeGui>("TurretUpradePanel", menu.transform);
        menu.TurretUpradePanel = upgrade.transform;
        // Persistently joined to the menu's UpgradeTurretClicked.
        upgrade.UpgradeButton = Btn("BtnUprTurret", upgrade.transform, menu.UpgradeTurretClicked);
        upgrade.ForeImage = Make<Image>("Foreground", upgrade.UpgradeButton.transform);
        upgrade.PriceText = Label("Price", upgrade.transform, string.Empty);
        Go("BtnSell", menu.transform, typeof(Button), typeof(GuiTurretSell));
        return menu.transform;
    }

    private static Transform VictoryWindow()
    {
        // A template with an OK button, time, kills and XP labels, and three star objects.
        var window = Template("VictoryWindow", typeof(GuiLvlComplete)).GetComponent<GuiLvlComplete>();
        window.BtnOk = Btn("OK", window.transform, null);
        window.TxtGameTime = Label("Time", window.transform, string.Empty);
        window.TxtEnemyKill = Label("Kills", window.transform, string.Empty);
        window.TxtXp = Label("Xp", window.transform, string.Empty);
        window.Star1 = Go("Star1", window.transform).transform;
        window.Star2 = Go("Star2", window.transform).transform;
        window.Star3 = Go("Star3", window.transform).transform;
        return window.transform;
    }

    private static OptionsGUI OptionsWindow(Transform canvas)
    {
        // A UIWindow, so Show and Find hide its children while it is closed.
        var options = Go("OptionsWindow", canvas, typeof(UIWindow), typeof(OptionsGUI)).GetComponent<OptionsGUI>();
        // The three quality toggles share this one group.
        var quality = Make<ToggleGroup>("Quality", options.transform);
        options.FastestQualityBtn = QualityToggle("Fastest", quality);
        options.MediumQualityBtn = QualityToggle("Fast", quality);
        options.BestQualityBtn = QualityToggle("Fantastic", quality);
        options.VolumeSlider = Go("Volume", options.transform, typeof(Slider)).transform;
        options.ShowFpsToogle = Go("ShowFps", options.transform, typeof(Toggle)).transform;
        Btn("Close", options.transform, options.Close);
        Btn("MainMenu", options.transform, options.ReturnToMainMenu);
        return options;
    }

    private static Transform QualityToggle(string name, ToggleGroup group)
    {
        // The toggle is both a child of the group's object and registered with the group.
        var toggle = Make<Toggle>(name, group.transform);
        toggle.group = group;
        return toggle.transform;
    }
}
