/*
 * Computes the gem price for each turret type's next level. Every type has its own base price,
 * which CalculateUpgradePrice grows linearly with the level using the shared factor.
 * Forever-locked types, None and types with no case get -1, which callers display as locked. All
 * static methods read their prices from the static Current instance. The static constructor fills
 * Current with the field defaults, and a scene instance's Start assigns itself when the check on
 * Current reports none.
 */
using Assets.Scripts.Enums;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UpgradePrices : MonoBehaviour {

    /// <summary>
    /// Every static method reads from this instance, so prices come from whichever object is held
    /// here.
    /// </summary>
    private static UpgradePrices Current;

    public int AcidUnlockPrice = 5;
    public int AmplifierUnlockPrice = 10;
    public int CannonUnlockPrice = 5;
    public int CrossbowUnlockPrice = 10;
    public int CrystalbowUnlockPrice = 10;
    public int FlameUnlockPrice = 20;
    public int GatlingUnlockPrice = 10;
    public int GaussUnlockPrice = 10;
    public int LaserUnlockPrice = 10;
    public int MachineGunUnlockPrice = 10;
    public int MortalUnlockPrice = 10;
    public int PlasmaUnlockPrice = 10;
    public int RadarUnlockPrice = 10;
    public int RocketUnlockPrice = 10;
    public int SamUnlockPrice = 10;
    public int TeslaUnlockPrice = 15;
    /// <summary>
    /// Each level adds unlockPrice / 2 * factor, which is 1.25 times the base price with the
    /// default factor of 2.5.
    /// </summary>
    public float UpgradePriceFactor = 2.5f;

    /// <summary>
    /// The types listed here always price at -1, whatever their own price fields say.
    /// </summary>
    public List<TurretTypeEnum> LockedForeverUpgrades = new List<TurretTypeEnum>() {
        TurretTypeEnum.Amplifier, TurretTypeEnum.Crossbow,
        TurretTypeEnum.Crystal, TurretTypeEnum.Gauss, TurretTypeEnum.Laser,
       TurretTypeEnum.Mortal,
       TurretTypeEnum.Radar, TurretTypeEnum.Rocket, TurretTypeEnum.Sam
    };

    static UpgradePrices() {
        if (!Current) {
            Current = new UpgradePrices();
        }
    }

    private void Start() {
        if (!Current) {
            Current = this;
        }
    }

    private static Int32 CalculateUpgradePrice(int unlockPrice, float upgradePriceFactor, int level) {
        // Example for Acid with a base of 5: level 1 is 5 + 6.25 = 11.25, which rounds to 11.
        // Level 2 is 5 + 12.5 = 17.5, which Math.Round rounds to the even 18. Level 3 is 23.75,
        // which rounds to 24. Dividing by 2f keeps the maths in floats, so odd base prices are not
        // truncated.
        var price = unlockPrice + (unlockPrice / 2f * upgradePriceFactor) * level;
        return (int)Math.Round(price);
    }

    public static bool CheckTypeIsProhibited(TurretTypeEnum upgradeType) {
        return Current.LockedForeverUpgrades.Contains(upgradeType);
    }

    public static int GetUpgradePriceFor(UpgradeModel model) {
        // This prices the level after the model's current one. For example, a machinegun at level
        // 1 asks for level 2, which costs 10 + 12.5 * 2 = 35.
        return GetUpgradePriceFor(model.UpgradeType, model.Level + 1);
    }

    public static int GetUpgradePriceFor(TurretTypeEnum upgradeType, int level) {

        // This check runs before the switch, so a listed type never reaches its own price case.
        if (CheckTypeIsProhibited(upgradeType)) return -1;

        switch (upgradeType) {
            // None breaks out of the switch and, like any type without a case, logs a warning and
            // returns -1.
            case TurretTypeEnum.None:
                break;
            case TurretTypeEnum.Acid:
                return CalculateUpgradePrice(Current.AcidUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Amplifier:
                return CalculateUpgradePrice(Current.AmplifierUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Cannon:
                return CalculateUpgradePrice(Current.CannonUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Crossbow:
                return CalculateUpgradePrice(Current.CrossbowUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Crystal:
                // The Crystal case reads the field named CrystalbowUnlockPrice.
                return CalculateUpgradePrice(Current.CrystalbowUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Flame:
                return CalculateUpgradePrice(Current.FlameUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Gatling:
                return CalculateUpgradePrice(Current.GatlingUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Gauss:
                return CalculateUpgradePrice(Current.GaussUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Laser:
                return CalculateUpgradePrice(Current.LaserUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Machinegun:
                return CalculateUpgradePrice(Current.MachineGunUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Mortal:
                return CalculateUpgradePrice(Current.MortalUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Plasma:
                return CalculateUpgradePrice(Current.PlasmaUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Radar:
                return CalculateUpgradePrice(Current.RadarUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Rocket:
                return CalculateUpgradePrice(Current.RocketUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Sam:
                return CalculateUpgradePrice(Current.SamUnlockPrice, Current.UpgradePriceFactor, level);

            case TurretTypeEnum.Tesla:
                return CalculateUpgradePrice(Current.TeslaUnlockPrice, Current.UpgradePriceFactor, level);
        }

        Logger.LogWarning("WARNING ! Unsupported price check for :" + upgradeType);
        return -1;
    }
}
