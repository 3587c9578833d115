/*
 * Declares TurretEnemyChooseEnum, whose only member is Closest.
 */
namespace Assets.Scripts.Enums
{
    public enum TurretEnemyChooseEnum
    {
        Closest
    }
}
