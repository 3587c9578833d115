/*
 * Holds a turret type and its upgrade level. Level 0 means locked, and a model at level 3 or above
 * cannot be upgraded further.
 */
using Assets.Scripts.Enums;

public class UpgradeModel {
    public TurretTypeEnum UpgradeType;
    public int Level;
    public UpgradeModel() {

    }

    public UpgradeModel(TurretTypeEnum upgradeType) {
        UpgradeType = upgradeType;
    }

    public bool IsUnlocked {
        get { return Level > 0; }
    }

    public bool CanBeUpgraded {
        get { return Level < 3; }
    }
}
