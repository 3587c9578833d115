/*
 * Runs one level's end conditions. Awake stores this instance as the static Current and resets
 * time, and Start subscribes to enemy and main-tower deaths. Until the game ends, each Update
 * checks for victory: no waves left and both enemy counters at zero. Victory hides the failed
 * window, shows a scaled VictoryWindow on the main canvas and records the level as complete.
 * Losing the tower pauses the game, stops time and shows the failed window. The first Update also
 * shows the wave callers once.
 */
using Assets.Scripts.Enemy;
using Assets.Scripts.Services;
using Assets.Scripts.Utils;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MapGovernor : MonoBehaviour
{

    private static MapGovernor Current;
    private bool _lateStartCalled;
    public bool IsGameEnd { get; set; }

    public Transform VictoryWindow;
    private bool _isPaused;

    public static bool IsPaused
    {
        // Needs a MapGovernor whose Awake has run; the setter raises GamePaused or GameResume even
        // when the value is unchanged.
        get { return Current._isPaused; }
        set
        {
            Current._isPaused = value;
            if (value)
            {
                if (GamePaused != null) GamePaused();
            }
            else
            {
                if (GameResume != null) GameResume();
            }

        }
    }

    public static event Action GamePaused;
    public static event Action GameResume;

    void Awake()
    {
        Current = this;
        // OnLost sets timeScale to 0, and that global value would otherwise carry into the next
        // scene.
        Time.timeScale = 1;
    }

    // Use this for initialization
    void Start()
    {

       
        OnLevelStartUp();

        EnemyScript.EnemyDied += EnemyScript_EnemyDied;
        HomeTower.MainTowerDied += HomeTower_MainTowerDied;
    }

    void OnDestroy()
    {
        EnemyScript.EnemyDied -= EnemyScript_EnemyDied;
        // Both events are static, so they must be released when this object goes away.
        HomeTower.MainTowerDied -= HomeTower_MainTowerDied;
    }

    void HomeTower_MainTowerDied(HomeTower obj)
    {
        OnLost();
    }

    void EnemyScript_EnemyDied(EnemyScript obj)
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (!IsGameEnd)
        {
            InGameCheck();
        }
        // Running LateStart on the first Update means every object's Start has already run.
        if (_lateStartCalled) return;
        _lateStartCalled = true;
        LateStart();
    }


    void InGameCheck()
    {
        CheckVictory();
    }


    void OnLevelStartUp()
    {
    }

    void LateStart()
    {
        GuiMasterControl.ShowWaveCallers();
    }

    public void CheckVictory()
    {
        if (EnemyLevelManager.Current != null && EnemyLevelManager.Current.WaveCount == 0 && LevelStats.TotalEnemyCount == 0 &&
            LevelStats.EnemyCount == 0)
        {
            Logger.Log("WIN !");
            OnVictory();
        }
    }

    void OnVictory()
    {
        // Set first so Update stops calling CheckVictory and the reward is paid only once.
        IsGameEnd = true;
        UIWindow failWindow = GameObject.FindGameObjectWithTag("FAILED_WND").GetComponent<UIWindow>();
        failWindow.gameObject.SetActive(false);

        Transform tran = Instantiate<Transform>(VictoryWindow);
        Helper.SetParentAndReset(tran, GuiMasterControl.CurrentGuiMasterControl.MainCanvas);
        tran.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        var lvlCompMdl = tran.GetComponent<GuiLvlComplete>();

        lvlCompMdl.Refresh(new LvlCompleteViewModel(true, LevelStats.GameTime, LevelStats.EnemyKilled, 3));

        // Through GameStats, a first completion also pays 60 gems and saves.
        GameStats.CompleteLevel(LevelManager.CurrentLevel.Number, 0);
    }

    void OnLost()
    {
        IsGameEnd = true;
        IsPaused = true;
        // Zeroed time freezes time-scaled movement behind the failed window.
        Time.timeScale = 0;
        UIWindow failWindow = GameObject.FindGameObjectWithTag("FAILED_WND").GetComponent<UIWindow>();
        failWindow.Show();
    }
}
