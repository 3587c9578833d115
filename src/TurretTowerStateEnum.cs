/// <summary>
/// Tower states: None, then three wood and three stone steps.
/// </summary>
public enum TurretTowerStateEnum
{
    None,
    TowerWood1,
    TowerWood2,
    TowerWood3,
    TowerStone1,
    TowerStone2,
    TowerStone3
}
