/*
 * Shows and swaps the turret model on top of a tower. It chooses a prefab by turret type and level
 * 1 to 3, and instantiates it at the "TurretSpawn" child. CurrentTurretType None means no turret.
 * BuildTurret places a level-1 model and raises the static StateChanged. Upgrade raises
 * TurretLevel, swaps to the next model and spends LevelPrices' upgrade price. Every model switch
 * first destroys the current instance, so at most one turret model exists per builder.
 */
using System;
using Assets.Scripts.Enums;
using Assets.Scripts.Turret;
using UnityEngine;

public class TurretBuilder : MonoBehaviour {
    #region Models

    /// <summary>
    /// Three prefabs per turret type, picked by level 1, 2 or 3 in SwitchModel(TurretTypeEnum,
    /// int).
    /// </summary>
    public Transform AcidPrefabL1;
    public Transform AcidPrefabL2;
    public Transform AcidPrefabL3;

    public Transform AmplifierPrefabL1;
    public Transform AmplifierPrefabL2;
    public Transform AmplifierPrefabL3;

    public Transform CannonPrefabL1;
    public Transform CannonPrefabL2;
    public Transform CannonPrefabL3;

    public Transform MachineGunPrefabL1;
    public Transform MachineGunPrefabL2;
    public Transform MachineGunPrefabL3;

    public Transform CrossbowPrefabL1;
    public Transform CrossbowPrefabL2;
    public Transform CrossbowPrefabL3;

    public Transform CrystalPrefabL1;
    public Transform CrystalPrefabL2;
    public Transform CrystalPrefabL3;

    public Transform FlamePrefabL1;
    public Transform FlamePrefabL2;
    public Transform FlamePrefabL3;

    public Transform GatlingPrefabL1;
    public Transform GatlingPrefabL2;
    public Transform GatlingPrefabL3;

    public Transform GaussPrefabL1;
    public Transform GaussPrefabL2;
    public Transform GaussPrefabL3;

    public Transform LaserPrefabL1;
    public Transform LaserPrefabL2;
    public Transform LaserPrefabL3;

    public Transform MortalPrefabL1;
    public Transform MortalPrefabL2;
    public Transform MortalPrefabL3;

    public Transform PlasmaPrefabL1;
    public Transform PlasmaPrefabL2;
    public Transform PlasmaPrefabL3;

    public Transform RadarPrefabL1;
    public Transform RadarPrefabL2;
    public Transform RadarPrefabL3;

    public Transform RocketPrefabL1;
    public Transform RocketPrefabL2;
    public Transform RocketPrefabL3;

    public Transform SamPrefabL1;
    public Transform SamPrefabL2;
    public Transform SamPrefabL3;


    public Transform TeslaPrefabL1;
    public Transform TeslaPrefabL2;
    public Transform TeslaPrefabL3;

    #endregion

    /// <summary>
    /// Start overwrites any inspector value with the child named TurretSpawn; GetTurretPos throws
    /// when it is missing.
    /// </summary>
    public Transform TurretSpawnPosition;
    public TurretTypeEnum CurrentTurretType;
    /// <summary>
    /// The instantiated turret model currently shown, or null after DestroyTower.
    /// </summary>
    private Transform _curretTurret;

    /// <summary>
    /// Static, so it fires for every builder, and subscribers must compare the sender with their
    /// own builder.
    /// </summary>
    public static event Action<TurretBuilder> StateChanged;
    /// <summary>
    /// Ranges from 1 to 3. It is set to 1 in Start even when no turret is built, and only Upgrade
    /// raises it.
    /// </summary>
    public int TurretLevel {
        get; set;
    }

    private void Start() {
        TurretLevel = 1;
        if (CurrentTurretType == TurretTypeEnum.None)
            CurrentTurretType = TurretTypeEnum.None;
        TurretSpawnPosition = transform.Find("TurretSpawn");
    }

    private void Update() {}

    /// <summary>
    /// Returns the price for TurretLevel + 1, or -1 when no turret is built or it is already level
    /// 3. For example, a level-1 Cannon is priced at level 2.
    /// </summary>
    public int UpgradePrice() {
        if (CanUpgrage)
            return LevelPrices.CurrentPrices.UpgradePriceFor(CurrentTurretType, TurretLevel + 1);
        return -1;
    }

    /// <summary>
    /// The price is fetched before the guards and the increment, so it matches the level being
    /// bought. Funds are not checked here; SpendMoney receives whatever UpgradePrice returned.
    /// Unlike BuildTurret, this raises no StateChanged.
    /// </summary>
    public void Upgrade() {
        var upgradePrice = UpgradePrice();
        if (CurrentTurretType == TurretTypeEnum.None) {
            Logger.LogError("Cannot upgrade none type turret");
            return;
        }
        // Level 3 is the cap, in step with CanUpgrage's TurretLevel == 3 test.
        if (TurretLevel > 2) {
            Logger.LogError("Cannot upgrade max level turret");
            return;
        }
        TurretLevel++;
        SwitchModel(CurrentTurretType, TurretLevel);
        LevelStats.SpendMoney(upgradePrice);
    }

    public bool IsLevelZero() {
        return TurretTypeEnum.None == CurrentTurretType;
    }

    /// <summary>
    /// Always shows the level-1 model and notifies listeners. No money is spent here, and None
    /// clears the model.
    /// </summary>
    public void BuildTurret(TurretTypeEnum type) {
        SwitchModel(type, 1);
        if (StateChanged != null)
            StateChanged(this);
    }

    /// <summary>
    /// CurrentTurretType is set before the prefab lookup. A level outside 1 to 3 therefore matches
    /// no inner case and leaves the old model in place while the type already reads the new value.
    /// </summary>
    public void SwitchModel(TurretTypeEnum type, int level) {
        CurrentTurretType = type;
        switch (type) {
            case TurretTypeEnum.None:
                // A null prefab makes the overload below destroy the current model and stop.
                SwitchModel(null);
                break;
            case TurretTypeEnum.Acid:
                switch (level) {
                    case 1:
                        SwitchModel(AcidPrefabL1);
                        break;
                    case 2:
                        SwitchModel(AcidPrefabL2);
                        break;
                    case 3:
                        SwitchModel(AcidPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Cannon:
                switch (level) {
                    case 1:
                        SwitchModel(CannonPrefabL1);
                        break;
                    case 2:
                        SwitchModel(CannonPrefabL2);
                        break;
                    case 3:
                        SwitchModel(CannonPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Amplifier:
                switch (level) {
                    case 1:
                        SwitchModel(AmplifierPrefabL1);
                        break;
                    case 2:
                        SwitchModel(AmplifierPrefabL2);
                        break;
                    case 3:
                        SwitchModel(AmplifierPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Crossbow:
                switch (level) {
                    case 1:
                        SwitchModel(CrossbowPrefabL1);
                        break;
                    case 2:
                        SwitchModel(CrossbowPrefabL2);
                        break;
                    case 3:
                        SwitchModel(CrossbowPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Crystal:
                switch (level) {
                    case 1:
                        SwitchModel(CrystalPrefabL1);
                        break;
                    case 2:
                        SwitchModel(CrystalPrefabL2);
                        break;
                    case 3:
                        SwitchModel(CrystalPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Flame:
                switch (level) {
                    case 1:
                        SwitchModel(FlamePrefabL1);
                        break;
                    case 2:
                        SwitchModel(FlamePrefabL2);
                        break;
                    case 3:
                        SwitchModel(FlamePrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Gatling:
                switch (level) {
                    case 1:
                        SwitchModel(GatlingPrefabL1);
                        break;
                    case 2:
                        SwitchModel(GatlingPrefabL2);
                        break;
                    case 3:
                        SwitchModel(GatlingPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Gauss:
                switch (level) {
                    case 1:
                        SwitchModel(GaussPrefabL1);
                        break;
                    case 2:
                        SwitchModel(GaussPrefabL2);
                        break;
                    case 3:
                        SwitchModel(GaussPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Laser:
                switch (level) {
                    case 1:
                        SwitchModel(LaserPrefabL1);
                        break;
                    case 2:
                        SwitchModel(LaserPrefabL2);
                        break;
                    case 3:
                        SwitchModel(LaserPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Machinegun:
                switch (level) {
                    case 1:
                        SwitchModel(MachineGunPrefabL1);
                        break;
                    case 2:
                        SwitchModel(MachineGunPrefabL2);
                        break;
                    case 3:
                        SwitchModel(MachineGunPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Mortal:
                switch (level) {
                    case 1:
                        SwitchModel(MortalPrefabL1);
                        break;
                    case 2:
                        SwitchModel(MortalPrefabL2);
                        break;
                    case 3:
                        SwitchModel(MortalPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Plasma:
                switch (level) {
                    case 1:
                        SwitchModel(PlasmaPrefabL1);
                        break;
                    case 2:
                        SwitchModel(PlasmaPrefabL2);
                        break;
                    case 3:
                        SwitchModel(PlasmaPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Radar:
                switch (level) {
                    case 1:
                        SwitchModel(RadarPrefabL1);
                        break;
                    case 2:
                        SwitchModel(RadarPrefabL2);
                        break;
                    case 3:
                        SwitchModel(RadarPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Rocket:
                switch (level) {
                    case 1:
                        SwitchModel(RocketPrefabL1);
                        break;
                    case 2:
                        SwitchModel(RocketPrefabL2);
                        break;
                    case 3:
                        SwitchModel(RocketPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Sam:
                switch (level) {
                    case 1:
                        SwitchModel(SamPrefabL1);
                        break;
                    case 2:
                        SwitchModel(SamPrefabL2);
                        break;
                    case 3:
                        SwitchModel(SamPrefabL3);
                        break;
                }
                break;
            case TurretTypeEnum.Tesla:
                switch (level) {
                    case 1:
                        SwitchModel(TeslaPrefabL1);
                        break;
                    case 2:
                        SwitchModel(TeslaPrefabL2);
                        break;
                    case 3:
                        SwitchModel(TeslaPrefabL3);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Removes only the turret model, not the tower. Clearing the field makes a second call a
    /// no-op.
    /// </summary>
    public void DestroyTower() {
        if (_curretTurret) {
            Destroy(_curretTurret.gameObject);
            _curretTurret = null;
        }
    }

    /// <summary>
    /// Destroying first keeps a single model per builder. The world position is set before
    /// SetParent, which keeps world position by default, so the model stays at the spawn point.
    /// </summary>
    public void SwitchModel(Transform prefab) {
        DestroyTower();
        if (!prefab)
            return;
        var tower = Instantiate(prefab);
        tower.transform.position = GetTurretPos();
        tower.SetParent(transform);
        _curretTurret = tower;
    }

    /// <summary>
    /// Throws instead of falling back to a default, so a tower without a spawn point fails on its
    /// first turret build.
    /// </summary>
    public Vector3 GetTurretPos() {
        if (TurretSpawnPosition)
            return TurretSpawnPosition.transform.position;
        throw new Exception("Cannot locate turret spawn");
    }

    /// <summary>
    /// False when no turret is built or it is at level 3; levels 1 and 2 can upgrade.
    /// </summary>
    public bool CanUpgrage {
        get {
            if (IsLevelZero()) return false;
            if (TurretLevel == 3) return false;
            return true;
        }
    }

    /// <summary>
    /// A turret can be built only on a builder without one.
    /// </summary>
    public bool CanBuild {
        get { return IsLevelZero(); }
    }
}
