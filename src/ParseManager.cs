using UnityEngine;

public class ParseManager : MonoBehaviour
{
	public static ParseManager instance;

	public ParseLeaderBoard_Level leaderBoard_Level;
	public ParseLeaderBoard_MinTime leaderBoard_MinTime;

	// True while the level list is shown; the leaderboards keep asking for ranks until it is left.
	public bool isLevelScene {
		get { return Application.loadedLevelName == "Level"; }
	}

	void Awake ()
	{
		instance = this;
		leaderBoard_Level = new ParseLeaderBoard_Level ();
		leaderBoard_MinTime = new ParseLeaderBoard_MinTime ();
	}
}
