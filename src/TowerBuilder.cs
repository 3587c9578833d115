/*
 * Manages the base of one tower slot. An enum state (empty, or wood or stone at levels 1 to 3)
 * decides which child model is shown, and upgrades move that state one step along its material. An
 * upgrade checks LevelStats money against the price LevelPrices gives for the next level, advances
 * the state, swaps the model, spends the money and raises StateChanged. Start relays StateChanged
 * to the static StateChangedSt, and clicks raise the static TowerBuilderSelected. The level,
 * material, price and can-do properties are all computed from BuilderTowerState.
 */
using System;
using Assets.Scripts.Interfaces;
using Assets.Scripts.Turret;
using UnityEngine;

public class TowerBuilder : MonoBehaviour, IClickable {
    /// <summary>
    /// Highest level reached by either material; CanBeUpgrade compares the current level against
    /// it.
    /// </summary>
    public static readonly int MaxTowerLevel = 3;
    /// <summary>
    /// Set in the inspector. Start shows the matching model when it is not None, and upgrades
    /// overwrite it.
    /// </summary>
    public TurretTowerStateEnum BuilderTowerState;
    public Transform TowerNone;
    public Transform TowerWood1;
    public Transform TowerWood2;
    public Transform TowerWood3;
    public Transform TowerStone1;
    public Transform TowerStone2;
    public Transform TowerStone3;
    /// <summary>
    /// The model instance currently parented under this builder. SwichTowerPrefab destroys it
    /// before creating the next one.
    /// </summary>
    private Transform _currentTowerModel;

    #region Events

    /// <summary>
    /// Per-instance event, raised only through FireStateChanged after a paid upgrade.
    /// </summary>
    public event Action<TowerBuilder> StateChanged;
    public static event Action<TowerBuilder> TowerBuilderSelected;
    /// <summary>
    /// Static counterpart of StateChanged, raised for every builder, so handlers get the sender as
    /// the argument.
    /// </summary>
    public static event Action<TowerBuilder> StateChangedSt;

    #endregion

    // Use this for initialization
    private void Start() {
        // SwichTowerPrefab destroys whatever this field holds, so the prefab needs a child named
        // EmptyPrefab before the first state change.
        _currentTowerModel = transform.FindChild("EmptyPrefab");
        // None keeps the placeholder child. Any other preset state replaces it with that state's
        // model without charging money or raising events.
        if (BuilderTowerState != TurretTowerStateEnum.None)
            ChangeTowerState(BuilderTowerState);
        // After this subscription, every FireStateChanged also raises the static StateChangedSt.
        StateChanged += TowerBuilder_StateChanged;
    }

    private void TowerBuilder_StateChanged(TowerBuilder obj) {
        if (StateChangedSt != null)
            StateChangedSt(this);
    }

    // Update is called once per frame
    private void Update() {}

    public void OnClick() {
        if (TowerBuilderSelected != null)
            TowerBuilderSelected(this);
    }

    /// <summary>
    /// Upgrades along the current material. When CanBeUpgrade is false (an empty slot, or already
    /// at MaxTowerLevel), only a warning is logged.
    /// </summary>
    public void Upgrade() {
        if (CanBeUpgrade) {
            if (IsStoneTower) {
                Upgrade(BuyItemEnum.StoneTower);
            }
            if (IsWoodTower) {
                Upgrade(BuyItemEnum.WoodTower);
            }
        } else {
            Debug.LogWarning("Warning ! Trying upgrade Tower at level 0");
        }
    }

    /// <summary>
    /// The price is read before the state advances, because PriceFor prices the level after the
    /// current one. For example, a Stone1 tower is charged the level-2 stone price, then becomes
    /// Stone2. With too little money nothing changes and no event fires.
    /// </summary>
    public void Upgrade(BuyItemEnum itemEnum) {
        var upgradePrice = PriceFor(itemEnum);
        if (LevelStats.EnoughMoney(upgradePrice)) {
            switch (itemEnum) {
                case BuyItemEnum.StoneTower:
                    UpgradeStoneTower();
                    break;
                case BuyItemEnum.WoodTower:
                    UpgradeWoodTower();
                    break;
            }
            LevelStats.SpendMoney(upgradePrice);
            FireStateChanged();
        }
    }

    /// <summary>
    /// Advances None to Stone1 to Stone2 to Stone3. From Stone3 or any wood state no case matches
    /// and the state is unchanged. This method neither charges money nor raises StateChanged;
    /// Upgrade does both.
    /// </summary>
    public void UpgradeStoneTower() {
        switch (BuilderTowerState) {
            case TurretTowerStateEnum.None:
                BuilderTowerState = TurretTowerStateEnum.TowerStone1;
                ChangeTowerState(BuilderTowerState);
                break;
            case TurretTowerStateEnum.TowerStone1:
                BuilderTowerState = TurretTowerStateEnum.TowerStone2;
                ChangeTowerState(BuilderTowerState);
                break;
            case TurretTowerStateEnum.TowerStone2:
                BuilderTowerState = TurretTowerStateEnum.TowerStone3;
                ChangeTowerState(BuilderTowerState);
                break;
        }
    }

    /// <summary>
    /// Wood counterpart of UpgradeStoneTower: None to Wood1 to Wood2 to Wood3. It leaves stone
    /// states and Wood3 unchanged.
    /// </summary>
    public void UpgradeWoodTower() {
        switch (BuilderTowerState) {
            case TurretTowerStateEnum.None:
                BuilderTowerState = TurretTowerStateEnum.TowerWood1;
                ChangeTowerState(BuilderTowerState);
                break;
            case TurretTowerStateEnum.TowerWood1:
                BuilderTowerState = TurretTowerStateEnum.TowerWood2;
                ChangeTowerState(BuilderTowerState);
                break;
            case TurretTowerStateEnum.TowerWood2:
                BuilderTowerState = TurretTowerStateEnum.TowerWood3;
                ChangeTowerState(BuilderTowerState);
                break;
        }
    }

    public void Click() {
        OnClick();
    }

    /// <summary>
    /// Maps each state to its inspector prefab field and swaps in that model.
    /// </summary>
    private void ChangeTowerState(TurretTowerStateEnum state) {
        switch (state) {
            case TurretTowerStateEnum.None:
                SwichTowerPrefab(TowerNone);
                break;
            case TurretTowerStateEnum.TowerWood1:
                SwichTowerPrefab(TowerWood1);
                break;
            case TurretTowerStateEnum.TowerWood2:
                SwichTowerPrefab(TowerWood2);
                break;
            case TurretTowerStateEnum.TowerWood3:
                SwichTowerPrefab(TowerWood3);
                break;
            case TurretTowerStateEnum.TowerStone1:
                SwichTowerPrefab(TowerStone1);
                break;
            case TurretTowerStateEnum.TowerStone2:
                SwichTowerPrefab(TowerStone2);
                break;
            case TurretTowerStateEnum.TowerStone3:
                SwichTowerPrefab(TowerStone3);
                break;
        }
    }

    /// <summary>
    /// Instantiate creates the copy without a parent. The copy is parented first and then given a
    /// zero local position, so it sits exactly at this builder's origin whatever the prefab's own
    /// position was.
    /// </summary>
    private Transform SwichTowerPrefab(Transform prefab) {
        Destroy(_currentTowerModel.gameObject);
        var tower = Instantiate(prefab);
        _currentTowerModel = tower;
        tower.transform.parent = transform;
        tower.transform.localPosition = new Vector3();
        return _currentTowerModel;
    }

    /// <summary>
    /// Building is allowed while the level is at most 2, the slot is empty or already of the same
    /// material, and money covers the next level's price. For example, a Wood2 slot gives false for
    /// StoneTower. For WoodTower it gives true when funds reach the level-3 wood price.
    /// </summary>
    public bool CanBuild(BuyItemEnum itemEnum) {
        switch (itemEnum) {
            case BuyItemEnum.StoneTower:
                if (GetCurrentTowerLevel <= 2 &&
                    (IsStoneTower || BuilderTowerState == TurretTowerStateEnum.None)
                    && LevelStats.EnoughMoney(PriceFor(itemEnum)) )
                    return true;
                break;
            case BuyItemEnum.WoodTower:
                if (GetCurrentTowerLevel <= 2 &&
                    (IsWoodTower || BuilderTowerState == TurretTowerStateEnum.None)
                    && LevelStats.EnoughMoney(PriceFor(itemEnum)) )
                    return true;
                break;
            default:
                // Only the two tower materials are handled; any other item returns false.
                Debug.LogError("Check Can build for tower not implemented");
                break;
        }
        return false;
    }


    public void FireStateChanged() {
        if (StateChanged != null)
            StateChanged(this);
    }

    /// <summary>
    /// Prices the next level of the current material. An empty slot is quoted the stone price for
    /// level 1.
    /// </summary>
    public int UpradePrice {
        get {
            if (IsStoneTower)
                return PriceForItem(BuyItemEnum.StoneTower);
            if (IsWoodTower)
                return PriceForItem(BuyItemEnum.WoodTower);
            return PriceForItem(BuyItemEnum.StoneTower);
        }
    }

    public int PriceForItem(BuyItemEnum itemEnum) {
        return PriceFor(itemEnum);
    }

    private int PriceFor(BuyItemEnum itemEnum) {
        // Always asks for current level + 1: an empty slot (level 0) is priced at level 1, and a
        // Stone3 tower at level 4.
        return LevelPrices.CurrentPrices.PriceFor(itemEnum, GetCurrentTowerLevel + 1);
    }

    /// <summary>
    /// Maps the seven states to levels 0 to 3. Any other enum value logs an error and returns -1.
    /// </summary>
    public int GetCurrentTowerLevel {
        get {
            switch (BuilderTowerState) {
                case TurretTowerStateEnum.None:
                    return 0;
                case TurretTowerStateEnum.TowerWood1:
                case TurretTowerStateEnum.TowerStone1:
                    return 1;
                case TurretTowerStateEnum.TowerWood2:
                case TurretTowerStateEnum.TowerStone2:
                    return 2;
                case TurretTowerStateEnum.TowerWood3:
                case TurretTowerStateEnum.TowerStone3:
                    return 3;
                default:
                    Debug.LogError("Cannot get tower state");
                    return -1;
            }
        }
    }

    public bool IsWoodTower {
        get {
            switch (BuilderTowerState) {
                case TurretTowerStateEnum.TowerWood1:
                case TurretTowerStateEnum.TowerWood2:
                case TurretTowerStateEnum.TowerWood3:
                    return true;
                default:
                    return false;
            }
        }
    }

    public bool IsStoneTower {
        get {
            switch (BuilderTowerState) {
                case TurretTowerStateEnum.TowerStone1:
                case TurretTowerStateEnum.TowerStone2:
                case TurretTowerStateEnum.TowerStone3:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Only an occupied slot can be sold.
    /// </summary>
    public bool CanBeSold {
        get { return BuilderTowerState != TurretTowerStateEnum.None; }
    }

    /// <summary>
    /// Only an empty slot can be built on.
    /// </summary>
    public bool CanBeBuild {
        get { return BuilderTowerState == TurretTowerStateEnum.None; }
    }

    /// <summary>
    /// True for levels 1 and 2 of either material; false for empty slots and level-3 towers.
    /// </summary>
    public bool CanBeUpgrade {
        get { return BuilderTowerState != TurretTowerStateEnum.None && GetCurrentTowerLevel < MaxTowerLevel; }
    }
}
