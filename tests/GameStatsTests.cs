using System.Linq;
using Assets.Scripts.Enums;
using UnityEngine;
using Xunit;

public class GameStatsTests
{
    [Fact]
    public void ProgressIsMadeSavedAndReadBack()
    {
        var path = Fresh.Prefs();
        var model = GameStats.LoadGameState();
        Assert.Equal(Enumerable.Range(1, 9), model.LevelModels.Select(x => x.Number));
        Assert.True(UpgradeModelRepository.IsUnlocked(TurretTypeEnum.Machinegun, 1));

        GameStats.Gems = 7;
        PlayerPrefs.FilePath = path;
        Assert.Equal(7, GameStats.LoadGameState().GemsCount);
    }

    [Fact]
    public void MissingLevelsAreAdded()
    {
        var path = Fresh.Prefs();
        var saved = new GameStatsModel();
        saved.LevelModels.Add(new LevelModel(1) { Completed = true });
        GameStats.SaveGameState(saved);
        PlayerPrefs.FilePath = path;

        var model = GameStats.LoadGameState();
        Assert.Equal(9, model.LevelModels.Count);
        Assert.True(model.LevelModels.Single(x => x.Number == 1).Completed);
    }

    [Fact]
    public void CompletingALevelOpensTheNextAndPaysOnce()
    {
        Fresh.Prefs();
        GameStats.LoadGameState();
        Assert.True(GameStats.IsLevelUnlocked(1));
        Assert.False(GameStats.IsLevelUnlocked(2));

        GameStats.CompleteLevel(1, 2);
        GameStats.CompleteLevel(1, 1);
        Assert.True(GameStats.IsLevelUnlocked(2));
        Assert.Equal(60, GameStats.Gems);
        Assert.Equal(2, LevelManager.GetLevels().Single(x => x.Number == 1).Stars);
    }

    [Fact]
    public void SpendingGemsRefusesWhenShort()
    {
        Fresh.Prefs();
        GameStats.LoadGameState();
        GameStats.Gems = 5;
        Assert.False(GameStats.SpendGems(6));
        Assert.Equal(5, GameStats.Gems);
        Assert.True(GameStats.SpendGems(5));
        Assert.Equal(0, GameStats.Gems);
    }
}
