/*
 * Reads the saved progress straight from PlayerPrefs on every access, so an unset key reads as 0.
 */
using UnityEngine;

/// <summary>
/// The player's saved progress, read from PlayerPrefs.
/// </summary>
public class GameSave
{
	public static GameSave instance = new GameSave ();

	public int ratedStars {
		get { return PlayerPrefs.GetInt ("ratedStars"); }
	}

	public int levelpass {
		get { return PlayerPrefs.GetInt ("levelpass"); }
	}

	public int passTime {
		get { return PlayerPrefs.GetInt ("passTime"); }
	}

	public int getTimeBest (int level)
	{
		return PlayerPrefs.GetInt ("timeBest" + level);
	}

	public LevelState getLevelState (int level)
	{
		return (LevelState)PlayerPrefs.GetInt ("levelState" + level);
	}

	public int getAllLevelStar ()
	{
		int star = 0;
		// Always sums the fixed 16 levels, 0 to 15; for example, three stars on each of levels 0
		// to 2 give 9.
		for (int i = 0; i < 16; i++) {
			star += PlayerPrefs.GetInt ("levelStar" + i);
		}
		return star;
	}
}
