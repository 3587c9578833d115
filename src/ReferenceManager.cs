/*
 * Keeps one shared TowerService; selecting a tower copies its tower and turret builders into it,
 * and unselecting sets both to null.
 */
using Assets.Scripts.Services;

public static class ReferenceManager
{
    public static readonly TowerService Tower = new TowerService();

    public static void SetTowerSelected(TowerScript tower)
    {
        Tower.SelectedTowerBuilder = tower.TowerBuilder;
        Tower.SelectedTurretBuilder = tower.TurretBuilder;
    }

    public static void TowerUnselected()
    {
        Tower.SelectedTowerBuilder = null;
        Tower.SelectedTurretBuilder = null;
    }
}
