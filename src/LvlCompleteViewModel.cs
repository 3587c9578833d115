/*
 * Holds the fixed result of a finished level, filled once through the constructor and read by
 * GuiLvlComplete.Refresh.
 */
using System;

public class LvlCompleteViewModel
{


    public LvlCompleteViewModel(bool sucessfulComplete, TimeSpan lvlTime, int enemysKilled, int starsCount)
    {
        Success = sucessfulComplete;
        LvlTime = lvlTime;
        EnemysKilled = enemysKilled;
        // XP equals the kill count, so 12 kills give 12 XP.
        XpGained = enemysKilled;
        StarsCount = starsCount;
    }

    public bool Success { get; private set; }

    public TimeSpan LvlTime { get; private set; }

    public int EnemysKilled { get; private set; }

    public int XpGained { get; private set; }

    public int StarsCount { get; private set; }
}
