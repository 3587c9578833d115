/// <summary>
/// Two tower kinds: WoodTower valued 0, StoneTower valued 1.
/// </summary>
public enum BuyItemEnum
{
    WoodTower,
    StoneTower
}
