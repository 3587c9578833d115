using System;
using Assets.Scripts.Enemy;
using UnityEngine;

public class LevelStats : MonoBehaviour
{
    // Value of current gold on level
    public int Money;
    // Kills on level
    public int Kills;
    // How much enemy remain to kill
    private int _totalEnemyCount;
    // How much enemy killed
    private int _enemyKilled;
    // Current enemy count
    private int _enemyCount;
    // Player status
    private bool _playerAlive = true;


    /// <summary>
    /// Event for enemy count change
    /// </summary>
    public static event Action EnemyCountChanged;
    /// <summary>
    /// Event fired when total count on enemy work changed
    /// </summary>
    public static event Action TotalEnemyCountChanged;
    /// <summary>
    /// Event fired when amount of money changed
    /// </summary>
    public static event Action<int> MoneyAmountChanged;

    public bool PlayerAlive
    {
        get { return _playerAlive; }
        private set { _playerAlive = value; }
    }

    // Stats instance
    private static LevelStats stats;
    // Base amount of money, when level starts
    public int StartUpMoney = 50;

    // Wrapper for number of not destroyed gameObjects
    public static int EnemyCount
    {
        get { return stats._enemyCount; }
        private set
        {
            stats._enemyCount = value;
            if (EnemyCountChanged != null)
            {
                EnemyCountChanged();
            }
        }
    }

    // How much enemy remains to kill
    public static int TotalEnemyCount
    {
        get { return stats._totalEnemyCount; }
        private set
        {
            stats._totalEnemyCount = value;
            if (TotalEnemyCountChanged != null)
            {
                TotalEnemyCountChanged();
            }
        }
    }

    /// <summary>
    /// Wrapper for _enemyKilled
    /// </summary>
    public static int EnemyKilled
    {
        get { return stats._enemyKilled; }
    }

    /// <summary>
    /// Every static member dereferences stats, so using one before any LevelStats wakes throws
    /// NullReferenceException.
    /// </summary>
    void Awake()
    {
        stats = this;
    }

    private void Start()
    {
        PlayerAlive = true;
        EnemyScript.EnemyDied += EnemyScript_EnemyDied;
        EnemyScript.EnemyCreated += EnemyScript_EnemyCreated;
        HomeTower.MainTowerDied += HomeTower_MainTowerDied;
        EnemyLevelManager.NewEnemysInWave += EnemyLevelManager_NewEnemysInWave;
        // Money is set through CurrentMoney so MoneyAmountChanged reports the starting amount.
        // This runs in Start, after Awake has set stats.
        CurrentMoney = StartUpMoney;
        _levelBeginTimeStamp = DateTime.Now;
    }

    private void OnDestroy()
    {
        EnemyScript.EnemyDied -= EnemyScript_EnemyDied;
        EnemyScript.EnemyCreated -= EnemyScript_EnemyCreated;
        HomeTower.MainTowerDied -= HomeTower_MainTowerDied;
        EnemyLevelManager.NewEnemysInWave -= EnemyLevelManager_NewEnemysInWave;
    }

    /// <summary>
    /// Handle new enemys
    /// </summary>
    /// <param name="count"></param>
    void EnemyLevelManager_NewEnemysInWave(int count)
    {
        // Each wave adds its count and each death subtracts one, so this holds the enemies still
        // to kill across all announced waves.
        TotalEnemyCount += count;
    }

    /// <summary>
    /// Event raised when main tower on level is destroyed
    /// </summary>
    /// <param name="obj"></param>
    private void HomeTower_MainTowerDied(HomeTower obj)
    {
        PlayerAlive = false;
    }

    /// <summary>
    /// Process money spent
    /// </summary>
    /// <param name="amount"></param>
    public static void SpendMoney(int amount)
    {
        // When funds are short, nothing is spent and no event fires, so the caller gets no signal.
        // EnoughMoney checks beforehand.
        if (stats.Money >= amount)
        {
            stats.Money -= amount;
            if (MoneyAmountChanged != null)
            {
                MoneyAmountChanged(stats.Money);
            }
        }
    }


    /// <summary>
    /// Process money gain 
    /// </summary>
    /// <param name="amount"></param>
    public static void AddMoney(int amount)
    {
        // No sign or upper-bound check is made here, unlike SpendMoney.
        stats.Money += amount;
        if (MoneyAmountChanged != null)
        {
            MoneyAmountChanged(stats.Money);
        }
    }


    /// <summary>
    /// Current player money
    /// </summary>
    public static int CurrentMoney
    {
        get { return stats.Money; }
        set
        {
            stats.Money = value;
            if (MoneyAmountChanged != null)
            {
                MoneyAmountChanged(stats.Money);
            }
        }
    }

    public static bool EnoughMoney(int amountToSpent)
    {
        return stats.Money >= amountToSpent;
    }


    /// <summary>
    /// Time passed from level begin
    /// </summary>
    public static TimeSpan GameTime
    {
        // This uses wall-clock time, so it is unaffected by Time.timeScale.
        get { return DateTime.Now - stats._levelBeginTimeStamp; }
    }

    /// <summary>
    /// Begin of level
    /// </summary>
    private DateTime _levelBeginTimeStamp;

    /// <summary>
    /// Event raised when any enemy created
    /// </summary>
    /// <param name="obj"></param>
    private void EnemyScript_EnemyCreated(EnemyScript obj)
    {
        EnemyCount++;
    }

    /// <summary>
    /// Event raised on enemy death
    /// </summary>
    /// <param name="obj"></param>
    private void EnemyScript_EnemyDied(EnemyScript obj)
    {
        // EnemyCount counts live enemies and TotalEnemyCount counts those still to kill, and both
        // drop by one per death. Kill money goes through CurrentMoney so listeners see it.
        EnemyCount--;
        TotalEnemyCount--;
        _enemyKilled++;
        CurrentMoney += obj.KillMoney;
        Logger.LogFormat("Cash from ememy : {0}",obj.KillMoney);
    }




}
