/*
 * Keeps one shared list of upgrade models. The static constructor builds it with one model for
 * each turret type value from 2 to 18, with the machinegun starting at level 1. LoadData merges
 * saved models in by type, lookups go by type, and Upgrade raises a model's level and fires
 * UpgradeStateChanged.
 */
using Assets.Scripts.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

public class UpgradeModelRepository {

    public static readonly UpgradeModelRepository Current;
    private static readonly System.Object _lock;
    private List<UpgradeModel> _allUpgrades = new List<UpgradeModel>();

    public UpgradeModelRepository() {
        _allUpgrades = CreateBasic();
    }

    public static event Action UpgradeStateChanged; 

    static UpgradeModelRepository() {
        _lock = new object();
        Current = new UpgradeModelRepository();
    }

    public static List<UpgradeModel> GetData() {
        // Returns the live list rather than a copy, so changes made by a caller affect the
        // repository directly.
        return Current._allUpgrades;
    }

    public static void LoadData(List<UpgradeModel> models) {
        lock (_lock) {
            models.ForEach(x => {
                // A type already in the list takes the saved level. A type not yet in the list is
                // added as given.
                var upgrade = Current._allUpgrades.FirstOrDefault(a => a.UpgradeType == x.UpgradeType);
                if (upgrade == null) Current._allUpgrades.Add(x);
                else upgrade.Level = x.Level;
            });
        }
    }

    public static UpgradeModel GetElementOfType(TurretTypeEnum type) {
        lock( _lock )
        return Current._allUpgrades.FirstOrDefault(x => x.UpgradeType == type);
    }

    public static bool IsUnlocked(TurretTypeEnum type, int level) {
        lock (_lock) {
            // First throws if the type has no model, whereas GetElementOfType returns null.
            var value = Current._allUpgrades.First(x => x.UpgradeType == type);
            return value.Level >= level;
        }
    }

    public static void Upgrade(TurretTypeEnum type) {
        var modelType = GetElementOfType(type);
        // The level is raised with no cap. The buy handler checks CanBeUpgraded before it calls
        // this.
        modelType.Level++;
        if (UpgradeStateChanged != null) UpgradeStateChanged.Invoke();
    }

    private static List<UpgradeModel> CreateBasic() {
        var value = new List<UpgradeModel>();
        for (var typeValue = 2; typeValue <= 18; typeValue++) {
            var turretType = (TurretTypeEnum) typeValue;
            value.Add(new UpgradeModel(turretType));
        }
        //add one of basic upgrade about machinegun
        var machinegun = value.First(x => x.UpgradeType == TurretTypeEnum.Machinegun);
        machinegun.Level = 1;
        return value;
    }
}
