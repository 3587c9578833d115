/*
 * The level builder gives MachineGun Instant and Cannon Projectile.
 */
namespace Assets.Scripts.Enums
{
    public enum TurretFireType
    {
        Instant,
        Projectile
    }
}
