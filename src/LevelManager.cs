/*
 * Holds the level list and the current level as static state. Levels starts empty and is replaced
 * by the loaded model's LevelModels when GameStats raises GameStatsLoaded. After that, both refer
 * to the same list object, so changes through either are shared. CreateNewModels builds the
 * default levels numbered 1 to 9.
 */
using Assets.Scripts.Enemy;
using System.Collections.Generic;

public class LevelManager 
{
    public static LevelModel CurrentLevel { get; set; }
    static LevelManager()
    {
        Levels = new List<LevelModel>();
        GameStats.GameStatsLoaded += GameStats_GameStatsLoaded;
    }

    static void GameStats_GameStatsLoaded(GameStatsModel model)
    {
        Levels = model.LevelModels;
    }

    private static List<LevelModel> Levels;

    public static void Init()
    {

    }

    

    public static List<LevelModel> GetLevels()
    {
        return Levels;
    }

    public static string GetSceneLevelName(LevelModel model)
    {
        // The scene name is "Lvl" plus the number, e.g. level 3 gives "Lvl3".
        return "Lvl" + model.Number;
    }

    public static List<LevelModel> CreateNewModels()
    {
        List<LevelModel> list = new List<LevelModel>();
        
        for(int i =1;i<=9;i++)
        {
            LevelModel lvl = new LevelModel(i);
            list.Add(lvl);
        }

        return list;
    }
}
