/*
 * Explicit values: None is 0 and the rest run from 2 to 17, skipping 1. The upgrade scene makes
 * one row per member except None.
 */
namespace Assets.Scripts.Enums
{
    public enum TurretTypeEnum
    {
        None = 0,
        Acid = 2,
        Amplifier = 3,
        Cannon = 4,
        Crossbow = 5,
        Crystal = 6,
        Flame = 7,
        Gatling = 8,
        Gauss = 9,
        Laser = 10,
        Machinegun = 11,
        Mortal = 12,
        Plasma = 13,
        Radar = 14,
        Rocket = 15,
        Sam = 16,
        Tesla = 17
    }
}
