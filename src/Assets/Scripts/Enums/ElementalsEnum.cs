/*
 * Declares ElementalsEnum, whose only member is Physical.
 */
namespace Assets.Scripts.Enums
{
    public enum ElementalsEnum
    {
        Physical
    }
}
