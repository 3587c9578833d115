/*
 * Carries a turret's range, reload and rotation speed, and exposes reload as a TimeSpan.
 * GetTurretInfo ignores its type and level arguments and returns range 10, reload 2 and rotation
 * speed 2 for every call.
 */
using System;
using Assets.Scripts.Enums;

public class TurretInfo {
    private TurretInfo(float range, float reload, float rotationSpeed) {
        Range = range;
        Reload = reload;
        RotationSpeed = rotationSpeed;
    }

    #region Props

    public float Range {
        get; private set;
    }

    public float Reload {
        get; private set;
    }

    public float RotationSpeed {
        get; private set;
    }

    /// <summary>
    /// Reload is treated as seconds: 2 becomes 2000 milliseconds.
    /// </summary>
    public TimeSpan ReloadTime {
        get {
            var timeToReload = Reload * 1000;
            return TimeSpan.FromMilliseconds(timeToReload);
        }
    }

    #endregion

    public static TurretInfo GetTurretInfo(TurretTypeEnum typeEnum, int level) {
        return new TurretInfo(10, 2, 2);
    }
}
