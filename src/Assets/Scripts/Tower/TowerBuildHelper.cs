/*
 * Computes a linear turret price: level 1 costs basePrice, level 3 costs basePrice + 2 *
 * priceStep.
 */
using Assets.Scripts.Enums;

namespace Assets.Scripts.Tower
{
    class TowerBuildHelper
    {
        public static int CalculateTurretPrice(int basePrice, int priceStep, int turreLevel)
        {
            var result = basePrice + (priceStep*(turreLevel-1));
            return result;
        }
    }
}
