/// <summary>
/// Four tip stages in order, from ClickBuildTower at 0 to End at 3.
/// </summary>
public enum FirstLevelTipsEnum
{
    ClickBuildTower,
    BuildTower,
    BuildTurret,
    End
}
