/*
 * Keeps player progress as one static GameStatsModel, stored in PlayerPrefs as Base64-encoded
 * JSON. LoadGameState reads the model or creates one, adds any missing default levels, then raises
 * GameStatsLoaded. The static constructor's handler for that event stores the model and passes its
 * upgrades to UpgradeModelRepository; LevelManager also takes its level list from the same event.
 * Before a load the model is null: QualityLevel, Volume and ShowFpsCounter return defaults, but
 * Gems and the level and upgrade methods need a prior load. Every change saves the whole model at
 * once.
 */
using Assets.Scripts.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameStats
{
    
    public static event Action<GameStatsModel> GameStatsLoaded;
    public static event Action<GameStatsModel> GameStatsSaved;
    public static event Action GemsCountChanged;
    public static event Action GameStatsChanged;


    #region Загрузка сохранение

    private static readonly object _lock = new object();

    private static GameStatsModel _gameStatsModel;

    static GameStats()
    {
        GameStatsLoaded += GameStats_GameStatsLoaded;
        UpgradeModelRepository.UpgradeStateChanged += UpgradeModelRepository_UpgradeStateChanged;
    }

    private static void UpgradeModelRepository_UpgradeStateChanged()
    {
        // The repository's full list replaces AllUpgrades before saving.
        _gameStatsModel.AllUpgrades = UpgradeModelRepository.GetData();
        SaveGameState(_gameStatsModel);
    }

    private static void GameStats_GameStatsLoaded(GameStatsModel model)
    {
        _gameStatsModel = model;
        UpgradeModelRepository.LoadData( model.AllUpgrades);
    }

    public static GameStatsModel CreateGameStatsModel()
    {
        GameStatsModel stats = new GameStatsModel()
        {
            GemsCount = 0,
            LevelModels = LevelManager.CreateNewModels()
        };
        return stats;
    }

    public static GameStatsModel LoadGameState()
    {
        string data = PlayerPrefs.GetString(Consts.GameState.PREFS_KEY_NAME);
        GameStatsModel model;
        // When nothing is stored under the key yet, a fresh model is built instead of parsing.
        if (string.IsNullOrEmpty(data))
        {
            model = CreateGameStatsModel();
        }
        
        else
        {            
            string decoded = data.FromBase64();
            model = JsonConvert.DeserializeObject<GameStatsModel>(decoded);           
        }

        // Runs for both new and stored models, so an older save with levels 1–5 gains levels 6–9,
        // uncompleted and with no stars.
        RefillGameStats(model);

        if(GameStatsLoaded!=null)
        GameStatsLoaded(model);
        
        return model;


    }

    public static void RefillGameStats(GameStatsModel model)
    {
        GameStatsModel def = CreateGameStatsModel();

        def.LevelModels.ForEach(x =>
        {
            // Matching is by Number only; existing entries keep their progress.
            if(model.LevelModels.All(a=>a.Number!=x.Number))
            {
                model.LevelModels.Add(x);
            }
        });
    }

    public static void SaveGameState(GameStatsModel gameStats)
    {
        string stringToSave = JsonConvert.SerializeObject(gameStats);
        string encoded = stringToSave.ToBase64();
        PlayerPrefs.SetString(Consts.GameState.PREFS_KEY_NAME, encoded);
        // Save flushes to disk now rather than waiting for the application to quit.
        PlayerPrefs.Save();

        if(GameStatsSaved!=null)
        GameStatsSaved(gameStats);

    }
    #endregion



    public static int Gems
    {
        get { return _gameStatsModel.GemsCount; }
        set
        {
            // GemsCountChanged fires before the save, so listeners see the new value first.
            _gameStatsModel.GemsCount = value;
            if(GemsCountChanged!=null)
                GemsCountChanged();
            SaveGameState(_gameStatsModel);
        }
    }

    /// <summary>
    /// 0 - Fastest , 1 - Fast,2 - Fantastic
    /// </summary>
    public static int QualityLevel
    {
        get
        {
            if (_gameStatsModel == null)
            {
                return 2;
            }
            return _gameStatsModel.Quality;
            
        }
        set
        {
            if (_gameStatsModel == null)
            {
                return;
            }

            _gameStatsModel.Quality = value;
            SaveGameState(_gameStatsModel);
        
        }
    }

    /// <summary>
    /// From 0 to 1
    /// </summary>
    public static float Volume
    {
        get
        {
            if (_gameStatsModel == null)
            {
                return 1;
            }
            return _gameStatsModel.SoundVolume;
        }
        set
        {
            if (_gameStatsModel == null)
            {
                return;
            }

            _gameStatsModel.SoundVolume = value;
            SaveGameState(_gameStatsModel);
        }
    }

    public static bool ShowFpsCounter
    {
        get
        {
            if (_gameStatsModel == null)
            {
                return true;
            }
            return _gameStatsModel.ShowFpsCounter;
        }
        set
        {
            if (_gameStatsModel == null)
            {
                return;
            }
            _gameStatsModel.ShowFpsCounter=value;
            SaveGameState(_gameStatsModel);

            if (GameStatsChanged != null) GameStatsChanged();
        }
    }

    public static bool EnoughGemsFor(int amount)
    {
        return Gems >= amount;
    }

    public static bool SpendGems(int amount)
    {
        // The check and the deduction run under the same lock, so SpendGems and CompleteLevel
        // cannot interleave between them. Too few gems returns false and changes nothing.
        lock (_lock)
        {
            if (!EnoughGemsFor(amount)) return false;
            Gems -= amount;
            return true;
        }
    }


    public static void CompleteLevel(int number, int stars)
    {
        lock (_lock)
        {



            // First throws if no level has this number.
            LevelModel model = _gameStatsModel.LevelModels.First(x => x.Number == number);

            if (!model.Completed)
            {
                // A first completion pays 60 gems in two sets, each raising GemsCountChanged and
                // saving.
                Gems += 20;
                Gems += 40;

            }

            model.Completed = true;

            // Stars only go up: with 2 stored, passing 1 keeps 2.
            if (model.Stars < stars)
            {
                model.Stars = stars;
            }
            SaveGameState(_gameStatsModel);
        }
    }

    public static bool IsLevelUnlocked(int number)
    {
        lock (_lock)
        {
            LevelModel model = _gameStatsModel.LevelModels.FirstOrDefault(x => x.Number == number - 1);
            // A level is open when the one before it is completed or does not exist, so level 1 is
            // always open.
            return model == null || model.Completed;
        }
    }

}

/// <summary>
/// The serialized progress record. The Quality default of 2 and SoundVolume default of 1 match the
/// fallbacks GameStats returns before a load.
/// </summary>
public class GameStatsModel
{
    public int GemsCount { get; set; }

    public bool ShowFpsCounter;
    public List<LevelModel> LevelModels = new List<LevelModel>();
    public List<UpgradeModel> AllUpgrades = new List<UpgradeModel>();

    /// <summary>
    /// 0 - Fastest , 1 - Fast,2 - Fantastic
    /// </summary>
    public int Quality = 2;
    public float SoundVolume = 1;

}
