/*
 * Declares an internal data holder whose only member is a public integer Range field.
 */
namespace Assets.Scripts.Turret {
    internal class TurretConfiguration {
        public int Range;
    }
}
