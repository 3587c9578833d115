/*
 * Holds the fixed build and upgrade prices for one level and answers price lookups for other
 * scripts. Awake registers the instance in the static CurrentPrices, and the turret lookups read
 * fields through that reference. The prices used are therefore those of the last instance to run
 * Awake, and calling the turret lookups before any Awake has run throws a NullReferenceException.
 * Tower prices rise linearly with level from a base and a step. Turret upgrade prices depend only
 * on the per-type step, and unknown types fall back to 0, -1 or a step of 1 depending on the
 * method.
 */
using UnityEngine;

public class LevelPrices : MonoBehaviour
{
    /// <summary>
    /// Set by Awake; the turret methods read prices through this reference rather than through
    /// this, so all instances answer with the registered one's values.
    /// </summary>
    public static LevelPrices CurrentPrices;
    /// <summary>
    /// Private fields without SerializeField, so Unity's Inspector does not show them and these
    /// initializers are the prices in effect.
    /// </summary>
    private int WoodTowerPrice = 10;
    private int WoodTowerPriceStep = 15;
    private int StoneTowerPrice = 10;
    private int StoneTowerPriceStep = 15;

    /// <summary>
    /// Each turret type has a base price and an upgrade step; PriceFor(TurretTypeEnum) reads the
    /// first, UpgradePriceFor the second.
    /// </summary>
    private int AcidTowerPrice = 40;
    private int AcidTowerUpgradeStepPrice = 40;
    private int CannonTowerPrice = 30;
    private int CannonTowerUpgradeStepPrice = 50;
    private int CrossBowTowerPrice = 10;
    private int CrossBowUpgradeStepPrice = 10;
    private int CrystalTowerPrice = 10;
    private int CrystalTowerUpgradeStepPrice = 10;
    private int FlameTowerPrice = 50;
    private int FlameTowerUpgradeStepPrice = 50;
    private int GattlingTowerPrice = 30;
    private int GattlingTowerUpgradeStepPrice = 30;
    private int GaussTowerPrice = 10;
    private int GaussTowerUpgradeStepPrice = 10;
    /// <summary>
    /// The Hammer pair is read for the Amplifier turret type; no case reads it under another name.
    /// </summary>
    private int HammerTowerPrice = 10;
    private int HammerTowerUpgradeStepPrice = 10;
    private int LaserTowerPrice = 10;
    private int LaserTowerUpgradeStepPrice = 10;
    private int MachineGunTowerPrice = 10;
    private int MachineGunTowerUpgradeStepPrice = 20;
    private int MortalGunTowerPrice = 10;
    private int MortalGunTowerUpgradeStepPrice = 10;
    private int PlasmaGunTowerPrice = 40;
    private int PlasmaGunTowerUpgradeStepPrice = 40;
    private int RadarGunTowerPrice = 10;
    private int RadarGunTowerUpgradeStepPrice = 10;
    private int SamSiteTowerPrice = 10;
    private int SamSiteTowerUpgradeStepPrice = 10;
    private int RocketTowerPrice = 10;
    private int RocketTowerUpgradeStepPrice = 10;
    private int TeslaTowerPrice = 60;
    private int TeslaTowerUpgradeStepPrice = 60;

	
    /// <summary>
    /// Registers this instance as CurrentPrices; with several instances in a scene, the last one to
    /// wake wins.
    /// </summary>
    private void Awake ( ) 
    {
        CurrentPrices = this;
    }

    /// <summary>
    /// Level 1 costs the base price and each further level adds one step, e.g. a level 3 WoodTower
    /// costs 10 + 2 * 15 = 40.
    /// </summary>
    public int PriceFor(BuyItemEnum itemEnum, int level)
    {
        switch (itemEnum)
        {
            case BuyItemEnum.WoodTower:
                return WoodTowerPrice + ( level - 1 )*WoodTowerPriceStep ;
            case BuyItemEnum.StoneTower:
                return StoneTowerPrice + ( level - 1 )*StoneTowerPriceStep;
        }
        // Any BuyItemEnum value other than WoodTower and StoneTower logs an error and yields 0.
        Logger.LogError("Not implemented Price for");
        return 0;
    }

    /// <summary>
    /// Returns (level - 1) times the type's upgrade step, e.g. a Cannon at level 4 gives 3 * 50 =
    /// 150 and any type at level 1 gives 0.
    /// </summary>
    public int UpgradePriceFor(Assets.Scripts.Enums.TurretTypeEnum type,int level)
    {
        int baseCost = this.PriceFor(type);

        // Stays 1 for None and for any type without a case, so those cost level - 1.
        var upgradeStepCost = 1;
        switch (type)
        {
            case Assets.Scripts.Enums.TurretTypeEnum.None:
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Acid:
                upgradeStepCost = CurrentPrices.AcidTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Amplifier:
                upgradeStepCost = CurrentPrices.HammerTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Cannon:
                upgradeStepCost = CurrentPrices.CannonTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Crossbow:
                upgradeStepCost = CurrentPrices.CrossBowUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Crystal:
                upgradeStepCost = CurrentPrices.CrystalTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Flame:
                upgradeStepCost = CurrentPrices.FlameTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Gatling:
                upgradeStepCost = CurrentPrices.GattlingTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Gauss:
                upgradeStepCost = CurrentPrices.GaussTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Laser:
                upgradeStepCost = CurrentPrices.LaserTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Machinegun:
                upgradeStepCost = CurrentPrices.MachineGunTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Mortal:
                upgradeStepCost = CurrentPrices.MortalGunTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Plasma:
                upgradeStepCost = CurrentPrices.PlasmaGunTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Radar:
                upgradeStepCost = CurrentPrices.RadarGunTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Rocket:
                upgradeStepCost = CurrentPrices.RocketTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Sam:
                upgradeStepCost = CurrentPrices.SamSiteTowerUpgradeStepPrice;
                break;
            case Assets.Scripts.Enums.TurretTypeEnum.Tesla:
                upgradeStepCost = CurrentPrices.TeslaTowerUpgradeStepPrice;
                break;
            
        }


        // Level 0 or below gives 0 or a negative result, since nothing clamps level.
        int result = ( (level-1) * upgradeStepCost);
        return result;
    }

    /// <summary>
    /// Base purchase price of a turret type, read through CurrentPrices.
    /// </summary>
    public int PriceFor(Assets.Scripts.Enums.TurretTypeEnum type)
    {
        switch (type)
        {
           case Assets.Scripts.Enums.TurretTypeEnum.Acid:
               return CurrentPrices.AcidTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Amplifier:
               return CurrentPrices.HammerTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Cannon:
               return CurrentPrices.CannonTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Crossbow:
               return CurrentPrices.CrossBowTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Crystal:
               return CurrentPrices.CrystalTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Flame:
               return CurrentPrices.FlameTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Gatling:
               return CurrentPrices.GattlingTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Gauss:
               return CurrentPrices.GaussTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Laser:
               return CurrentPrices.LaserTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Machinegun:
               return CurrentPrices.MachineGunTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Mortal:
               return CurrentPrices.MortalGunTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Plasma:
               return CurrentPrices.PlasmaGunTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Radar:
               return CurrentPrices.RadarGunTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Rocket:
               return CurrentPrices.RocketTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Sam:
               return CurrentPrices.SamSiteTowerPrice;
           case Assets.Scripts.Enums.TurretTypeEnum.Tesla:
               return CurrentPrices.TeslaTowerPrice;
        }
        // None and any type without a case return -1, unlike the 0 returned by the BuyItemEnum
        // overload.
        return -1;
    }

    
}
