using System;
using System.Collections.Generic;
using UnityEngine;

[Obsolete("Ghosted")]
public class FirstLevelTips : MonoBehaviour
{
    public Transform ClickHereToBuildArrow;
    public Transform BuildTower;
    public Transform ClickHereToBuildGui;
    public Transform BuildTurretGui;
    public Transform SendWaveGui;

    public Transform TurretTransform;
    public Transform TowerTransform;

    /// <summary>
    /// These are all the tip objects that the steps toggle. TowerTransform and TurretTransform are
    /// not here and are never hidden.
    /// </summary>
    readonly List<Transform> _allObjects = new List<Transform>();

    /// <summary>
    /// Current tip state
    /// </summary>
    private FirstLevelTipsEnum _state;

    public static event Action TipEnd;

    void Start()
    {
        _allObjects.Add(ClickHereToBuildArrow);
        _allObjects.Add(ClickHereToBuildGui);
        _allObjects.Add(BuildTurretGui);
        _allObjects.Add(SendWaveGui);
        _allObjects.Add(BuildTower);
        // These are static events that outlive this object, so OnDestroy removes each handler
        // added here.
        TowerBuilder.TowerBuilderSelected += TowerBuilderTowerBuilderSelected;
        TowerBuilder.StateChangedSt += TowerBuilder_StateChangedSt;
        TurretBuilder.StateChanged += TurretBuilder_StateChanged;
        WaveCaller.WaveCalled += WaveCaller_WaveCalled;

    }

    /// <summary>
    /// Event raised, after player press 'call next wave'
    /// </summary>
    /// <param name="obj"></param>
    void WaveCaller_WaveCalled(WaveCaller obj)
    {
        DisableTips();
    }

    /// <summary>
    /// Event raised after complete turrent was builded 
    /// </summary>
    /// <param name="obj"></param>
    void TowerBuilder_StateChangedSt(TowerBuilder obj)
    {
        // Each handler advances only from its own state, so builder events that arrive out of
        // sequence are ignored.
        if (_state == FirstLevelTipsEnum.BuildTower)
        {
            NextState();
        }
    }

    /// <summary>
    /// Raised when any tower builder was selected 
    /// </summary>
    /// <param name="obj"></param>
    void TowerBuilderTowerBuilderSelected(TowerBuilder obj)
    {
        if (_state == FirstLevelTipsEnum.ClickBuildTower)
        {
            NextState();
        }

    }

    /// <summary>
    /// Event raised, when turret was builded 
    /// </summary>
    /// <param name="obj"></param>
    void TurretBuilder_StateChanged(TurretBuilder obj)
    {
        if (_state == FirstLevelTipsEnum.BuildTurret)
        {
            NextState();
        }

    }


    private void OnDestroy()
    {
        TowerBuilder.TowerBuilderSelected -= TowerBuilderTowerBuilderSelected;
        TowerBuilder.StateChangedSt -= TowerBuilder_StateChangedSt;
        TurretBuilder.StateChanged -= TurretBuilder_StateChanged;
        WaveCaller.WaveCalled -= WaveCaller_WaveCalled;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Go to next step
    /// </summary>
    public void NextState()
    {
        _state = NextState(_state);
        // TipEnd fires on entering End. Calling NextState again from End stays in End and fires it
        // again.
        if (_state == FirstLevelTipsEnum.End)
        {
            if (TipEnd != null)
            {
                TipEnd();
            }
        }
    }

    /// <summary>
    /// Increment enum value. End step processed differently 
    /// </summary>
    /// <param name="current"></param>
    /// <returns></returns>
    private FirstLevelTipsEnum NextState(FirstLevelTipsEnum current)
    {
        switch (current)
        {
            case FirstLevelTipsEnum.ClickBuildTower:
                BuildTowerTip();
                return FirstLevelTipsEnum.BuildTower;
            case FirstLevelTipsEnum.BuildTower:
                BuildTurretTip();
                return FirstLevelTipsEnum.BuildTurret;
            case FirstLevelTipsEnum.BuildTurret:
                SendWaveTip();
                // Reaching End leaves the send-wave tip visible. Only DisableTips hides it.
                return FirstLevelTipsEnum.End;
            default:
                return FirstLevelTipsEnum.End;
        }
    }

    /// <summary>
    /// Enable tips for build towers
    /// </summary>
    public void BuildTowerTip()
    {
        _allObjects.ForEach(x => x.gameObject.SetActive(false));
        BuildTower.gameObject.SetActive(true);
    }

    /// <summary>
    /// Enable tips for build turret
    /// </summary>
    public void BuildTurretTip()
    {
        _allObjects.ForEach(x => x.gameObject.SetActive(false));
        BuildTurretGui.gameObject.SetActive(true);
    }


    /// <summary>
    /// Enable tips for send wave
    /// </summary>
    public void SendWaveTip()
    {
        _allObjects.ForEach(x => x.gameObject.SetActive(false));
        SendWaveGui.gameObject.SetActive(true);
    }

    public void DisableTips()
    {
        // This runs on any wave call. It ends the tips from any state and raises TipEnd even if
        // End was already reached.
        _state = FirstLevelTipsEnum.End;
        _allObjects.ForEach(x => x.gameObject.SetActive(false));
        if (TipEnd != null)
        {
            TipEnd();

        }
    }


}
