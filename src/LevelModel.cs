/*
 * Progress record for one level: its number, stars earned, a completion flag, and a Guid id set to
 * its default by the constructor.
 */
using System;

public class LevelModel
{
	public LevelModel(int number)
    {
        this.LevelId = default(Guid);
        this.Stars = 0;
        this.Completed = false;
        this.Number = number;

		
	}
    public int Stars { get; set; }
    public bool Completed { get; set; }
    public Guid LevelId { get; set; }
    public int Number { get; set; }
}
