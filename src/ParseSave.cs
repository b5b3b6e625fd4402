using UnityEngine;

/// <summary>
/// The player's leaderboard key and the answers of the Parse leaderboards.
/// </summary>
public class ParseSave
{
	public static ParseSave instance = new ParseSave ();

	public int leader_max_star_and_min_time;

	private int _beatout_pre;
	private int[] _leaderBoard_of_level = new int[16];
	private int[] _minTime_of_level = new int[16];

	// Made once and kept, so that the player's record is found again.
	public string udid_and_datatime {
		get {
			if (PlayerPrefs.GetString ("udid_and_datatime") == "") {
				PlayerPrefs.SetString ("udid_and_datatime", System.Guid.NewGuid ().ToString () + System.DateTime.Now.ToString ("yyyyMMddHHmmss"));
			}
			return PlayerPrefs.GetString ("udid_and_datatime");
		}
	}

	public string nickname {
		get { return PlayerPrefs.GetString ("nickname"); }
	}

	public void setLeaderBoard_of_level (int level, int leader)
	{
		_leaderBoard_of_level [level] = leader;
	}

	public int getLeaderBoard_of_level (int level)
	{
		return _leaderBoard_of_level [level];
	}

	public void setBeatout_pre (int beatout)
	{
		_beatout_pre = beatout;
	}

	public int getBeatout_pre ()
	{
		return _beatout_pre;
	}

	public void setMinTime_of_level (int level, int time)
	{
		_minTime_of_level [level] = time;
	}

	public int getMinTime_of_level (int level)
	{
		return _minTime_of_level [level];
	}
}
