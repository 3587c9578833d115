namespace Assets.Scripts.Enums
{
    /// <summary>
    /// Bugs are valued 10-19, bats 20-29 (EnemyAnimator tells them apart by value)
    /// </summary>
    public enum EnemyEnum
    {
        None = 0,
        Mock = 1,
        BugBlue = 10,
        BugGreen = 11,
        BugPurple = 12,
        BugRed = 13,
        BatBlue = 20,
        BatGreen = 21,
        BatRed = 22
    }
}
