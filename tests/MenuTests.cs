/*
 * These tests walk the menus outside the level: the main menu, the loader, level choice, the
 * upgrade shop and its rewarded ads, along with the upgrade price table and repository. Most start
 * from Fresh.Game() and drive the scenes with Fresh.Do commands. Advertisement.TestAnswer sets the
 * answer an ad gives, which decides the gems and message shown.
 */
using System.Linq;
using Assets.Scripts.Enums;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuShowsOptionsAndPlaysThroughTheLoader()
    {
        Fresh.Game();
        // Starting the game keeps the screen from sleeping, and the camera animator starts in
        // state "0".
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal("0", GameObject.Find("Main Camera").GetComponent<Animator>().state);

        var options = Fresh.Do("click Options", "show");
        Assert.Contains("OptionsPanel", options);
        // The options panel replaces the main menu, so Play is no longer shown.
        Assert.DoesNotContain("Play", options);

        // Play goes through the loader scene, which reaches level choice within two seconds.
        Assert.Contains("Scene LevelLoader", Fresh.Do("click Back", "click Play", "show"));
        Assert.Contains("Scene LevelChoose", Fresh.Do("wait 2", "show"));
    }

    [Fact]
    public void LoaderShowsProgressThenTheScene()
    {
        Fresh.Game();
        // Without ads the loader loads directly, and its bar fills by a quarter for each show,
        // 0.25 then 0.5, before the scene opens.
        Assert.Contains("\"LOADING DIRECTLY\"", Fresh.Do("click Play", "show"));
        Assert.Contains("LoadingBar (0, 0, 0) fill 0.25", Fresh.Do("show"));
        Assert.Contains("LoadingBar (0, 0, 0) fill 0.5", Fresh.Do("show"));
        Assert.Contains("Scene LevelChoose", Fresh.Do("wait 1", "show"));
    }

    [Fact]
    public void LoaderShowsAnAdFirstWhenAsked()
    {
        Fresh.Game();
        // With a finished ad set as the answer, a load that asks for ads shows the ad text first,
        // then reaches the Upgrade scene.
        Advertisement.TestAnswer = ShowResult.Finished;
        LevelLoader.LoadLevel(Consts.Maps.UPGRADE_NAME, true);
        Assert.Contains("\"LOADING BY ADS\"", Fresh.Do("show"));
        Assert.Contains("Scene Upgrade", Fresh.Do("wait 1", "show"));
    }

    [Fact]
    public void LevelSelectionOpensLevelsAfterCompletedOnesAndStartsTheChosen()
    {
        Fresh.Game();
        // With level 1 completed with three stars, nine levels are listed, one showing three stars
        // and two unlocked, levels 1 and 2.
        GameStats.CompleteLevel(1, 3);
        var levels = Fresh.Do("click Play", "wait 1", "show");
        Assert.Equal(9, levels.Split('\n').Count(x => x.Contains("Level(Clone)")));
        Assert.Single(levels.Split('\n'), x => x.Contains("Star3"));
        Assert.Equal(2, levels.Split('\n').Count(x => x.Contains("Unlocked")));

        // Choosing level 2 and accepting goes to the loader with level 2 set as current and ads
        // asked for.
        Assert.Contains("Unlocked (0, 0, 0) toggle on", Fresh.Do("click Unlocked 2", "show"));
        Assert.Contains("Scene LevelLoader", Fresh.Do("click Accept", "show"));
        Assert.Equal(2, LevelManager.CurrentLevel.Number);
        Assert.True(LevelLoader.ShowAds);
    }

    [Fact]
    public void LockedLevelCannotBeChosenAndAcceptWithoutChoiceStays()
    {
        Fresh.Game();
        // Clicking a locked level selects nothing, so Accept leaves the scene on level choice with
        // no toggle on.
        Fresh.Do("click Play", "wait 1", "click Locked 1", "click Accept", "wait 1");
        Assert.Contains("Scene LevelChoose", Fresh.Do("show"));
        Assert.DoesNotContain("toggle on", Fresh.Do("show"));
        Assert.Contains("Scene Upgrade", Fresh.Do("click Upgrade", "wait 1", "show"));
        Assert.Contains("Scene MainMenu", Fresh.Do("click Back", "wait 1", "click MainMenu", "wait 1", "show"));
    }

    [Fact]
    public void ShopSellsUpgradesForGemsAndKeepsThem()
    {
        Fresh.Game();
        // The shop starts from 12 gems; the amplifier button is off and clicking it only reports
        // that.
        GameStats.Gems = 12;
        var shop = Fresh.Do("click Play", "wait 1", "click Upgrade", "wait 1", "show");
        Assert.Contains("\"Gems : 12\"", shop);
        Assert.Contains("\"Upgrade Machinegun level 2\"", shop);
        Assert.Contains("BuyAmplifier (0, 0, 0) button off", shop);
        Assert.Equal("BuyAmplifier is off.\n", Fresh.Do("click BuyAmplifier"));

        // The cannon's first upgrade costs 11, so 12 gems drop to 1; the cannon reaches level 1
        // and the saved state keeps the 1 gem.
        var bought = Fresh.Do("click BuyCannon", "show");
        Assert.Contains("\"Gems : 1\"", bought);
        Assert.Contains("\"Upgrade Cannon level 2\"", bought);
        Assert.Contains("BuyCannon (0, 0, 0) button off", bought);
        Assert.Equal(1, UpgradeModelRepository.GetElementOfType(TurretTypeEnum.Cannon).Level);
        Assert.Equal(1, GameStats.LoadGameState().GemsCount);
        Assert.Contains("Scene LevelChoose", Fresh.Do("click Back", "wait 1", "show"));
    }

    [Fact]
    public void ShopAdWithoutAnAdOpensTheMessageWindow()
    {
        Fresh.Game();
        Fresh.Do("click Play", "wait 1", "click Upgrade", "wait 1");
        // The ad button opens the message window even when no ad answer is set, and Close shuts it
        // again.
        Assert.Contains("MsgBox (0, 0, 0) window closed", Fresh.Do("show"));
        Assert.Contains("MsgBox (0, 0, 0) window open", Fresh.Do("click Ad", "show"));
        Assert.Contains("MsgBox (0, 0, 0) window closed", Fresh.Do("click Close", "show"));
    }

    [Theory]
    [InlineData(ShowResult.Finished, 20, "You have sucessfully earned 20 gems.")]
    [InlineData(ShowResult.Skipped, 0, "Sorry skipping advertimens don't give you any gems")]
    [InlineData(ShowResult.Failed, 0, "Cannot show advetiment ! Try again later.")]
    public void RewardedAdAnswersAreShown(ShowResult answer, int gems, string message)
    {
        // Only a finished ad pays its 20 gems; skipped and failed answers leave 0. Each answer
        // opens the window with its own message.
        Fresh.Game();
        Fresh.Do("click Play", "wait 1", "click Upgrade", "wait 1");
        Advertisement.TestAnswer = answer;
        var shown = Fresh.Do("click Ad", "show");
        Assert.Contains("\"Gems : " + gems + "\"", shown);
        Assert.Contains("\"" + message + "\"", shown);
        Assert.Contains("window open", shown);
    }

    [Fact]
    public void UpgradePricesRiseByLevelAndLockedTypesHaveNone()
    {
        // Upgrade prices grow with level for each type, and locked or None types give -1.
        Assert.Equal(11, UpgradePrices.GetUpgradePriceFor(TurretTypeEnum.Cannon, 1));
        Assert.Equal(24, UpgradePrices.GetUpgradePriceFor(TurretTypeEnum.Cannon, 3));
        Assert.Equal(35, UpgradePrices.GetUpgradePriceFor(TurretTypeEnum.Machinegun, 2));
        Assert.Equal(-1, UpgradePrices.GetUpgradePriceFor(TurretTypeEnum.Laser, 1));
        Assert.Equal(-1, UpgradePrices.GetUpgradePriceFor(TurretTypeEnum.None, 1));
    }

    [Fact]
    public void RepositoryTakesSavedLevels()
    {
        Fresh.Prefs();
        // A Tesla saved at level 2 counts as unlocked up to level 2 only, and a type not loaded
        // counts as locked.
        UpgradeModelRepository.LoadData(new[] { new UpgradeModel(TurretTypeEnum.Tesla) { Level = 2 } }.ToList());
        Assert.True(UpgradeModelRepository.IsUnlocked(TurretTypeEnum.Tesla, 2));
        Assert.False(UpgradeModelRepository.IsUnlocked(TurretTypeEnum.Tesla, 3));
        Assert.False(UpgradeModelRepository.IsUnlocked(TurretTypeEnum.Cannon, 1));
    }
}
