/*
 * These tests drive a level scene through text commands given to Fresh.Do, such as click, tap,
 * drag and wait, and check the text its "show" command returns, along with the static level state.
 * Each test begins with Fresh.Level(), so state set by one test does not carry into the next. Cash
 * checks follow the purchases step by step from the 50 the level starts with, using the tower,
 * turret and upgrade prices that LevelPricesGoByLevelAndType pins down.
 */
using System;
using System.Linq;
using Assets.Scripts.Enemy;
using Assets.Scripts.Enums;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Counts lines of the shown text whose first non-blank text is the name followed by a space,
    /// so a line like "BugGreen(Clone) (2.1, 0, 18)" counts but a line that only mentions the name
    /// later does not.
    /// </summary>
    private static int Count(string shown, string name)
    {
        return shown.Split('\n').Count(x => x.TrimStart().StartsWith(name + " "));
    }

    /// <summary>
    /// Loads the upgrade repository with a single model of the given turret type at the given
    /// level, which unlocks turret upgrades up to that level for the test.
    /// </summary>
    private static void Unlock(TurretTypeEnum type, int level)
    {
        UpgradeModelRepository.LoadData(new[] { new UpgradeModel(type) { Level = level } }.ToList());
    }

    [Fact]
    public void LevelShowsCashAndHomeTowerHp()
    {
        Fresh.Level();
        var shown = Fresh.Do("show");
        Assert.Contains("Scene Lvl1", shown);
        Assert.Contains("\"Cash : 50\"", shown);
        Assert.Contains("\"Hp : 1000\"", shown);
        Assert.Contains("HpBar (0, 0, 0) hp bar 100", shown);
    }

    [Fact]
    public void ClickingATowerSpotOpensItsMenuAndEmptyGroundClosesIt()
    {
        Fresh.Level();
        // The level is loaded twice in a row, and the count below still expects exactly one menu
        // after the click.
        Fresh.Level();
        var shown = Fresh.Do("click TowerSpot 2", "show");
        Assert.Equal(1, Count(shown, "TowerMenu(Clone)"));
        Assert.Contains("TowerBuyPanel", shown);
        var selections = 0;
        Action<TowerScript> selected = x => selections++;
        TowerScript.TowerSelected += selected;
        // A drag fires TowerSelected, and the handler is removed right after so the counter sees
        // only this one event.
        Fresh.Do("drag 0 0");
        TowerScript.TowerSelected -= selected;
        Assert.Equal(1, selections);
        Assert.Contains("\"Price : 10\"", shown);
        Assert.Equal(new Vector3(28, 0, 16), ReferenceManager.Tower.SelectedTowerBuilder.transform.position);
        // A tap at 1200, 100 hits empty ground, which closes the menu and clears the selected
        // builder.
        Assert.DoesNotContain("TowerMenu", Fresh.Do("tap 1200 100", "show"));
        Assert.Null(ReferenceManager.Tower.SelectedTowerBuilder);
    }

    [Fact]
    public void TowerIsBuiltAndRaisedToLevelThreeAtThePriceShown()
    {
        Fresh.Level();
        var built = Fresh.Do("click TowerSpot", "click BtnWoodTower", "show");
        Assert.Contains("\"Cash : 40\"", built);
        Assert.Contains("WoodTower1(Clone)", built);
        // After one wood tower is built, the reopened menu offers level two at 25.
        Assert.Contains("\"Price 25\"", Fresh.Do("tap 1200 100", "click TowerSpot", "show"));

        // Cash follows the prices: 50 minus 10 for the tower is 40, and the level two upgrade at
        // 25 leaves 15.
        var raised = Fresh.Do("click BtnUprTower", "tap 1200 100", "click TowerSpot", "show");
        Assert.Contains("\"Cash : 15\"", raised);
        Assert.Contains("WoodTower2(Clone)", raised);
        Assert.DoesNotContain("WoodTower1(Clone)", raised);
        // With 15 left, the level three upgrade at 40 cannot be paid, so its button is shown off.
        Assert.EndsWith("button off", Fresh.Line(raised, "BtnUprTower"));

        // Raising cash to 100 pays for level three: 100 minus 40 leaves 60, and no upgrade button
        // remains after it.
        LevelStats.CurrentMoney = 100;
        var top = Fresh.Do("show", "click BtnUprTower", "tap 1200 100", "click TowerSpot", "show");
        Assert.Contains("\"Cash : 60\"", top);
        Assert.Contains("WoodTower3(Clone)", top);
        Assert.DoesNotContain("BtnUprTower", top);
    }

    [Fact]
    public void TurretIsBuiltOnTheTowerAndUpgradedWhenUnlocked()
    {
        Fresh.Level();
        var menu = Fresh.Do("click TowerSpot", "click BtnWoodTower", "show");
        // Splitting on "Cannon" and keeping the text after its first occurrence checks that the
        // Cannon entry is marked locked.
        Assert.Contains("\"Locked!\"", menu.Split(new[] { "Cannon" }, StringSplitOptions.None)[1]);
        var changed = new System.Collections.Generic.List<TowerScript>();
        Action<TowerScript> change = changed.Add;
        TowerScript.TowerStateChanged += change;
        var built = Fresh.Do("click Button 1", "show");
        TowerScript.TowerStateChanged -= change;
        // Building the turret must raise TowerStateChanged once, for the selected tower.
        Assert.Equal(new[] { ReferenceManager.Tower.SelectedTowerBuilder.GetComponent<TowerScript>() }, changed);
        // 40 minus 10 for the machine gun leaves 30, and the gun sits on the tower at (16, 2, 24).
        Assert.Contains("\"Cash : 30\"", built);
        Assert.Contains("MachineGun(Clone) (16, 2, 24)", built);
        // Turret upgrades stay locked until the repository is given an unlocked level.
        Assert.Contains("\"Locked!\"", built);

        // With the machine gun unlocked to level 3, the turret upgrade takes 20, leaving 10, and
        // raises the turret to level 2.
        Unlock(TurretTypeEnum.Machinegun, 3);
        var upgraded = Fresh.Do("tap 1200 100", "click TowerSpot", "click BtnUprTurret", "show");
        Assert.Contains("\"Cash : 10\"", upgraded);
        Assert.Equal(2, ReferenceManager.Tower.SelectedTurretBuilder.TurretLevel);
    }

    [Fact]
    public void CallingSendsTheWavesOverBothSpawns()
    {
        Fresh.Level();
        // The first call sends a wave and leaves 2 waiting, so the level holds three waves.
        Fresh.Do("click WaveCaller(Clone)");
        Assert.Equal(2, EnemyLevelManager.Current.WaveCount);
        Fresh.Do("click WaveCaller(Clone) 2", "click WaveCaller(Clone)");
        Assert.Equal(0, EnemyLevelManager.Current.WaveCount);
        // The three waves hold 12 enemies, six queued in each of the two spawns.
        Assert.Equal(12, LevelStats.TotalEnemyCount);
        var spawns = GameObject.FindGameObjectsWithTag("SPAWN_CALLER_MARK")
            .Select(x => string.Join(",", x.GetComponent<EnemySpawn>().ModelsInSpawns.Select(m => m.Type))).ToList();
        Assert.Equal("BugGreen,BugGreen,BatBlue,BatBlue,BugGreen,BugGreen", spawns[0]);
        Assert.Equal("BugGreen,BugGreen,BatBlue,BatBlue,BatBlue,BatBlue", spawns[1]);

        // A configurator of 6 green bugs is added to the wave holder and the waves are gathered
        // again; after every wave is sent, each spawn holds 15, nine more than its six.
        var wave = GameObject.FindGameObjectWithTag("WAVE_HOLDER").AddComponent<EnemyWaveConfigurator>();
        wave.EnemyCount1 = 6;
        wave.EnemyType1 = EnemyEnum.BugGreen;
        EnemyLevelManager.Current.GetAllEnemyWaves();
        while (EnemyLevelManager.Current.WaveCount > 0) EnemyLevelManager.Current.SendWave();
        Assert.Equal(new[] { 15, 15 }, GameObject.FindGameObjectsWithTag("SPAWN_CALLER_MARK").Select(x => x.GetComponent<EnemySpawn>().ModelsInSpawns.Count));
    }

    [Fact]
    public void EnemiesWalkTheWaypointsWithHealthBars()
    {
        Fresh.Level();
        // One second in, each spawn has put out one bug, at z 18 and z 22, each with a health bar
        // and playing its run state.
        var first = Fresh.Do("wait 1", "click WaveCaller(Clone)", "show");
        Assert.Equal(2, Count(first, "BugGreen(Clone)"));
        Assert.Equal(2, Count(first, "HealthBar(Clone)"));
        Assert.Contains("BugGreen(Clone) (2.1, 0, 18)", first);
        Assert.Contains("BugGreen(Clone) (2.1, 0, 22)", first);
        Assert.Equal("run", GameObject.Find("BugGreen(Clone)").GetComponent<Animator>().state);

        // A second later four bugs are out, and after five more each still has a health bar.
        Assert.Equal(4, Count(Fresh.Do("wait 1", "show"), "BugGreen(Clone)"));
        var later = Fresh.Do("wait 5", "show");
        Assert.Equal(4, Count(later, "HealthBar(Clone)"));
        var bug = GameObject.Find("BugGreen(Clone)").transform.position;
        // By then a bug has moved to x beyond 12 near the line z = 20.
        Assert.True(bug.x > 12 && Math.Abs(bug.z - 20) < 1, bug.ToString());
    }

    [Fact]
    public void TurretsTurnAndShootEnemiesForCash()
    {
        Fresh.Level();
        Fresh.Do("click TowerSpot", "click BtnWoodTower", "click Button 1", "click WaveCaller(Clone)", "wait 8");
        var shown = Fresh.Do("show");
        // The line right after the first MachineGun(Clone) line must report which way the gun
        // faces.
        Assert.Contains("facing", shown.Split(new[] { "MachineGun(Clone)" }, StringSplitOptions.None)[1].Split('\n')[1]);
        Assert.True(LevelStats.EnemyKilled > 0);
        // The tower and gun take 20 of the 50, and each kill pays 5, so cash is 30 plus 5 per
        // kill.
        Assert.Equal(30 + LevelStats.EnemyKilled * 5, LevelStats.CurrentMoney);
    }

    [Fact]
    public void CannonShellsHurtEveryEnemyInTheBlast()
    {
        Fresh.Level();
        // The cannon is unlocked at level 1 and cash raised to 100 so that Button 2 can build it.
        Unlock(TurretTypeEnum.Cannon, 1);
        LevelStats.CurrentMoney = 100;
        Fresh.Do("click TowerSpot", "click BtnWoodTower", "click Button 2", "click WaveCaller(Clone)", "wait 5");
        var shown = Fresh.Do("show");
        Assert.Contains("Cannon(Clone)", shown);
        // After five seconds either two enemies are dead or a shell is still in flight; five more
        // seconds must bring at least two kills.
        Assert.True(LevelStats.EnemyKilled >= 2 || shown.Contains("Shell(Clone)"), shown);
        Fresh.Do("wait 5");
        Assert.True(LevelStats.EnemyKilled >= 2);
    }

    [Fact]
    public void HomeTowerFallsAndTheGameStops()
    {
        Fresh.Level();
        // With no defense built, forty seconds let the enemies bring the home tower to 0, which
        // opens the failed window and pauses the game.
        var shown = Fresh.Do("click WaveCaller(Clone)", "wait 40", "show");
        Assert.Contains("\"Hp : 0\"", shown);
        Assert.Contains("HpBar (0, 0, 0) hp bar 0", shown);
        Assert.Contains("FailedWindow (0, 0, 0) window open", shown);
        Assert.Equal(0, Time.timeScale);
        Assert.True(MapGovernor.IsPaused);
        Assert.DoesNotContain("HealthBar(Clone)", shown);
        Assert.Contains("Scene MainMenu", Fresh.Do("click MainMenu", "wait 1", "show"));
    }

    [Fact]
    public void WinningCompletesTheLevel()
    {
        Fresh.Level();
        // One machine gun kills all 12 enemies within forty seconds, so kills and xp both show 12.
        var shown = Fresh.Do("click TowerSpot", "click BtnWoodTower", "click Button 1", "click WaveCaller(Clone)", "wait 40", "show");
        Assert.Contains("VictoryWindow(Clone)", shown);
        Assert.Contains("Kills (640, 360, 0) \"12\"", shown);
        Assert.Contains("Xp (640, 360, 0) \"12\"", shown);
        // Winning unlocks level 2 and leaves 60 gems.
        Assert.True(GameStats.IsLevelUnlocked(2));
        Assert.Equal(60, GameStats.Gems);
        Assert.Contains("Scene LevelChoose", Fresh.Do("click OK", "wait 1", "show"));
    }

    [Fact]
    public void LevelPricesGoByLevelAndType()
    {
        Fresh.Level();
        var prices = LevelPrices.CurrentPrices;
        Assert.Equal(new[] { 10, 25, 40 }, new[] { 1, 2, 3 }.Select(x => prices.PriceFor(BuyItemEnum.WoodTower, x)));
        Assert.Equal(25, prices.PriceFor(BuyItemEnum.StoneTower, 2));
        Assert.Equal(30, prices.PriceFor(TurretTypeEnum.Cannon));
        // A turret type of None has no price and gives -1.
        Assert.Equal(-1, prices.PriceFor(TurretTypeEnum.None));
        Assert.Equal(40, prices.UpgradePriceFor(TurretTypeEnum.Machinegun, 3));
        Assert.Equal(50, prices.UpgradePriceFor(TurretTypeEnum.Cannon, 2));
    }

    [Fact]
    public void TowersDoNotMixOrBuildWithoutCash()
    {
        Fresh.Level();
        var tower = GameObject.Find("TowerSpot").GetComponent<TowerBuilder>();
        // Once a wood tower stands, a stone tower cannot be built on it, and trying leaves the
        // state at TowerWood1.
        tower.Upgrade(BuyItemEnum.WoodTower);
        Assert.False(tower.CanBuild(BuyItemEnum.StoneTower));
        tower.Upgrade(BuyItemEnum.StoneTower);
        Assert.Equal(TurretTowerStateEnum.TowerWood1, tower.BuilderTowerState);

        // With 20 cash the next wood level at 25 cannot be bought, so neither the state nor the
        // cash changes.
        LevelStats.CurrentMoney = 20;
        Assert.False(tower.CanBuild(BuyItemEnum.WoodTower));
        tower.Upgrade(BuyItemEnum.WoodTower);
        Assert.Equal(TurretTowerStateEnum.TowerWood1, tower.BuilderTowerState);
        Assert.Equal(20, LevelStats.CurrentMoney);
    }

    [Fact]
    public void TurretsStopAtLevelThreeAndNeedOneToUpgrade()
    {
        var log = Fresh.Level();
        var turret = GameObject.Find("TowerSpot").GetComponent<TurretBuilder>();
        // A spot without a turret has no upgrade price, and trying to upgrade it only logs a
        // message.
        Assert.Equal(-1, turret.UpgradePrice());
        turret.Upgrade();
        Assert.Contains("Cannot upgrade none type turret", log.ToString());

        // From 100, the gun and two upgrades leave 40; the third upgrade is refused at level 3 and
        // takes no cash.
        LevelStats.CurrentMoney = 100;
        turret.BuildTurret(TurretTypeEnum.Machinegun);
        turret.Upgrade();
        turret.Upgrade();
        turret.Upgrade();
        Assert.Equal(3, turret.TurretLevel);
        Assert.False(turret.CanUpgrage);
        Assert.Contains("Cannot upgrade max level turret", log.ToString());
        Assert.Equal(40, LevelStats.CurrentMoney);
    }

    [Fact]
    public void WaveCashIsSharedOverRealEnemiesOnly()
    {
        Fresh.Level();
        var wave = GameObject.FindGameObjectWithTag("WAVE_HOLDER").AddComponent<EnemyWaveConfigurator>();
        // A wave with no enemies pays nothing; with 3 green bugs and a count of 5 that has no type
        // set, the 20 cash is split over the 3 real enemies, giving 6, and the wave holds only
        // those 3.
        Assert.Equal(0, wave.CalculateCash(20));
        wave.EnemyCount1 = 3;
        wave.EnemyType1 = EnemyEnum.BugGreen;
        wave.EnemyCount2 = 5;
        Assert.Equal(6, wave.CalculateCash(20));
        Assert.Equal(3, wave.GetWave().EnemyModels.Count);
    }

    [Fact]
    public void HomeTowerDiesOnce()
    {
        Fresh.Level();
        var deaths = 0;
        Action<HomeTower> died = x => deaths++;
        HomeTower.MainTowerDied += died;
        var home = GameObject.FindGameObjectWithTag("MAIN_TOWER").GetComponent<HomeTower>();
        // The first hit takes 1000 hp to -200 and raises MainTowerDied; the second hit changes
        // nothing and raises no second death.
        home.Banish(1200);
        home.Banish(100);
        HomeTower.MainTowerDied -= died;
        Assert.Equal(1, deaths);
        Assert.Equal(-200, home.TowerHp);
    }
}
