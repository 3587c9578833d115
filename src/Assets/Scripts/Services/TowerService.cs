namespace Assets.Scripts.Services
{
    /// <summary>
    /// Builders of the selected tower
    /// </summary>
    public class TowerService
    {
        public TowerBuilder SelectedTowerBuilder;
        public TurretBuilder SelectedTurretBuilder;
    }
}
