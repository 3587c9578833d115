/// <summary>
/// Waypoint kinds, of which only None is defined.
/// </summary>
public enum WayPointEnum
{
    None
}
