/*
 * Handles the machine-gun and cannon buttons. A click looks up the turret type's price in the
 * current level prices. If the player has enough money, it spends that money and asks the selected
 * turret builder to build the turret. Tower state changes and every frame call CheckAviability,
 * which stops after its destroyed and no-builder checks.
 */
using Assets.Scripts.Enums;
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GuiTurretBuyMenu : MonoBehaviour
{
    public Button MachineGunBtn;
    public Button CannonBtn;
    private bool _isDestroyed=false;


    void Start () {
       
        
        this.MachineGunBtn.onClick.AddListener(this.OnMachineGunClick);
		this.CannonBtn.onClick.AddListener(this.OnCannonClick);
        TowerScript.TowerStateChanged += TowerScript_TowerStateChanged;
	}

    void OnDestroy()
    {
        this._isDestroyed=true;
        TowerScript.TowerStateChanged -= TowerScript_TowerStateChanged;
    }

    void TowerScript_TowerStateChanged(TowerScript obj)
    {
        this.CheckAviability();
    }

    void OnCannonClick()
    {
        this.BuildTurret(TurretTypeEnum.Cannon);
    }

    void OnMachineGunClick()
    {
        this.BuildTurret(TurretTypeEnum.Machinegun);
    }


    void BuildTurret(TurretTypeEnum type)
    {
        // Money is checked and spent here rather than by the builder, so 50 money against a price
        // of 80 makes the click do nothing.
        int price = LevelPrices.CurrentPrices.PriceFor(type);
        if (LevelStats.EnoughMoney(price))
        {
            LevelStats.SpendMoney(price);
            ReferenceManager.Tower.SelectedTurretBuilder.BuildTurret(type);
        }
    }

	// Update is called once per frame
	void Update ()
	{
        this.CheckAviability();
	}

    private void CheckAviability()
    {
        if (_isDestroyed)
        {
            return;
        }
        var currentTurretBuilder = ReferenceManager.Tower.SelectedTurretBuilder;

        if (!currentTurretBuilder)
        {
            return;
        }
    }
}
