using System.IO;
using System.Linq;
using Assets.Scripts.Enums;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Puts the game's static state back to a new player's: an empty progress file of the test's own</summary>
public static class Fresh
{
    public static string Prefs()
    {
        var path = Path.Combine(Path.GetTempPath(), "td-tests", Path.GetRandomFileName() + ".json");
        PlayerPrefs.FilePath = path;
        UpgradeModelRepository.GetData().ForEach(x => x.Level = x.UpgradeType == TurretTypeEnum.Machinegun ? 1 : 0);
        Advertisement.TestAnswer = null;
        Time.timeScale = 1;
        return path;
    }

    /// <summary>Starts the example on a new player's progress; the log goes to the returned writer</summary>
    public static StringWriter Game()
    {
        Prefs();
        Host.Output = new StringWriter();
        Host.Start();
        return (StringWriter)Host.Output;
    }

    /// <summary>Starts the example and plays level 1 from the level selection</summary>
    public static StringWriter Level()
    {
        var log = Game();
        Do("click Play", "wait 1", "click Unlocked", "click Accept", "wait 1");
        return log;
    }

    /// <summary>The first line of what show printed for an object of that name</summary>
    public static string Line(string shown, string name)
    {
        return shown.Split('\n').First(x => x.TrimStart().StartsWith(name + " "));
    }

    /// <summary>Types the commands; returns what the last one printed</summary>
    public static string Do(params string[] commands)
    {
        var printed = string.Empty;
        foreach (var command in commands) printed = Host.Do(command);
        return printed;
    }
}
