/*
 * Decides which panels of the tower selection menu are visible. After a one-time Initialize,
 * SetVisibility recomputes the panels from ReferenceManager's selected tower and turret builders.
 * It reruns whenever a tower changes state, a turret builder changes state or the money amount
 * changes. Start subscribes to these static events and OnDestroy removes them, also marking the
 * object destroyed so late calls do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GuiTowerScript : MonoBehaviour
{
	public Transform TowerBuyPanel, TowerUpgradePanel;
    public Transform TurretBuyPanel, TurretUpradePanel;
    private volatile bool _initialized = false;
    private bool _destroyed;

    void Start()
    {
        Initialize();
        TowerScript.TowerStateChanged += TowerScript_TowerStateChanged;
        TurretBuilder.StateChanged += TurretBuilder_StateChanged;
        LevelStats.MoneyAmountChanged += LevelStats_MoneyAmountChanged;
    }

    /// <summary>
    /// GuiMasterControl calls this just before destroying the menu; it switches off the tower-buy,
    /// turret-buy and turret-upgrade panels.
    /// </summary>
    public void Hide()
    {
        this.TowerBuyPanel.gameObject.SetActive(false);
        this.TurretBuyPanel.gameObject.SetActive(false);
        this.TurretUpradePanel.gameObject.SetActive(false);
    }

    void LevelStats_MoneyAmountChanged(int obj)
    {
        SetVisibility();
    }

    private void TurretBuilder_StateChanged(TurretBuilder obj)
    {
        SetVisibility();
    }

    void TowerScript_TowerStateChanged(TowerScript obj)
    {
        SetVisibility();
    }

    void Update()
    {
       
    }

    void OnDestroy()
    {
        TowerScript.TowerStateChanged -= TowerScript_TowerStateChanged;
        TurretBuilder.StateChanged -= TurretBuilder_StateChanged;
        LevelStats.MoneyAmountChanged -= LevelStats_MoneyAmountChanged;
        this._destroyed=true;
    }

    private void Init()
    {
    }

    public void Initialize()
    {
        // Prevents setup from running twice, since Initialize is public and is also called from
        // Start.
        if (_initialized)
        {
            return;
        }
        _initialized = true;

        Init();
        FindElements();
        SetVisibility();
    }

    private void FindElements()
    {
        
    }

    private void SetVisibility()
    {
        if (_destroyed)
        {
            return;
        }
        // Each panel stays active only while its matching condition on the selected builders
        // holds.
        this.TowerBuyPanel.gameObject.SetActive(CanShowTowerBuyPanel());
        this.TurretBuyPanel.gameObject.SetActive(CanShowTurretBuy());
        this.TurretUpradePanel.gameObject.SetActive(CanShowTurretUprade());
    }

    private bool CanShowTowerBuyPanel()
    {
        return ReferenceManager.Tower.SelectedTowerBuilder !=null && ReferenceManager.Tower.SelectedTowerBuilder.CanBeBuild;
    }

    private bool CanShowTowerUpgradePanel()
    {
       return ReferenceManager.Tower.SelectedTowerBuilder!=null && ReferenceManager.Tower.SelectedTowerBuilder.CanBeUpgrade;
    }

    private bool CanShowTurretBuy()
    {
        // Turret buying needs a tower builder whose tower level is above 0, meaning a tower
        // already stands at level 1 or higher, and a turret builder that reports CanBuild.
        return ReferenceManager.Tower.SelectedTowerBuilder!=null && ReferenceManager.Tower.SelectedTowerBuilder.GetCurrentTowerLevel>0 && ReferenceManager.Tower.SelectedTurretBuilder.CanBuild;
    }

    private bool CanShowTurretUprade()
    {
        if (ReferenceManager.Tower.SelectedTurretBuilder == null)
        {
            return false;
        }

        return   ReferenceManager.Tower.SelectedTurretBuilder.CanUpgrage;
    }

    /// <summary>
    /// Public entry point for a UI button; it forwards directly to the selected turret builder's
    /// Upgrade.
    /// </summary>
    public void UpgradeTurretClicked()
    {
        ReferenceManager.Tower.SelectedTurretBuilder.Upgrade();
    }
}
