/*
 * Names the four screen edges: top, bottom, right and left.
 */
namespace Assets.Scripts.Utils
{
    public enum ScreenEdge
    {
        Top,
        Bottom,
        Right,
        Left
    }
}
