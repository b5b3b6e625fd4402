/*
 * Runs the game's scripts in a console process by acting as the engine. It fills PlayerPrefs with
 * a saved game, starts ParseManager, plays level index 2 by moving Time.time forward, stores the
 * result and asks the leaderboards. Then it prints each language's share messages and clicks the
 * pause and game-over buttons. Leaderboard answers come back on other threads and are written into
 * ParseSave, so each Thread.Sleep gives them time before the next step reads them.
 */
using System;
using System.Threading;
using UnityEngine;

// Plays the engine's part: loads a scene, creates the scene objects, advances the clock and clicks.
public class Program
{
	public static void Main ()
	{
		Application.LoadLevel ("Game");

		// A saved game: levels 0 and 1 passed.
		PlayerPrefs.SetString ("nickname", "player");
		for (int i = 0; i < 2; i++) {
			PlayerPrefs.SetInt ("levelState" + i, (int)LevelState.Pass);
			PlayerPrefs.SetInt ("timeBest" + i, 20 + i);
			PlayerPrefs.SetInt ("levelStar" + i, 3);
		}
		PlayerPrefs.SetInt ("levelpass", 2);
		PlayerPrefs.SetInt ("passTime", 41);
		new GameObject ("ParseManager").AddComponent<ParseManager> ();
		Thread.Sleep (500);

		// Level 3 is played: 17 seconds, three stars, a new best time.
		GameConfig.nLevel = 2;
		// CountDown has to exist before the clock moves, because its Awake takes the start time;
		// adding 17.5 afterwards makes getUsedTime return (int)17.5 = 17.
		new GameObject ("CountDown").AddComponent<CountDown> ();
		Time.time += 17.5f;
		new GameObject ("LevelUpLayer").AddComponent<LevelUpLayer> ()._StarNum = 3;
		PlayerPrefs.SetInt ("levelState2", (int)LevelState.Pass);
		PlayerPrefs.SetInt ("timeBest2", 17);
		PlayerPrefs.SetInt ("levelStar2", 3);
		PlayerPrefs.SetInt ("levelpass", 3);
		// 58 is the earlier 41 seconds plus the 17 seconds of this level.
		PlayerPrefs.SetInt ("passTime", 58);
		ParseManager.instance.leaderBoard_Level.sendValueByLevelUp (2);
		ParseManager.instance.leaderBoard_Level.getLeaderBoard_LevelUp (2, 17);
		ParseManager.instance.leaderBoard_MinTime.getLeaderBoard_BestResult (2);
		Thread.Sleep (500);
		ParseManager.instance.leaderBoard_Level.updateAllValue ();
		Thread.Sleep (500);

		foreach (LanguageBase language in new LanguageBase[] { new LanguageEnglish (), new LanguageChinese () }) {
			Console.WriteLine (language._messageOfSocial (SocialMode.Main));
			Console.WriteLine (language._messageOfSocial (SocialMode.Hard));
			Console.WriteLine (language._messageOfSocial (SocialMode.LevelUp));
			Console.WriteLine (language._messageOfMinTimeOfLevel (ParseSave.instance.getMinTime_of_level (2)));
			// The star total is 3 on each of levels 0 to 2, which makes 9, plus ratedStars, which
			// was never set and reads 0.
			Console.WriteLine (language._messageOfLeaderStar (GameSave.instance.passTime, GameSave.instance.getAllLevelStar () + GameSave.instance.ratedStars, ParseSave.instance.leader_max_star_and_min_time));
			Console.WriteLine (language._messageOfLeaderLevelUp (ParseSave.instance.getBeatout_pre ()));
		}
		Console.WriteLine ("Level 3 rank: " + ParseSave.instance.getLeaderBoard_of_level (2));

		new GameObject ("GameOverButtons").AddComponent<GameOverButtons> ();
		new GameObject ("PauseButtons").AddComponent<PauseButtons> ();
		click<PauseButtonClick> ("Pause");
		click<PauseButtonClick> ("Resume");
		click<PauseButtonClick> ("Pause");
		click<PauseButtonClick> ("Retry");
		click<GameOverButtonClick> ("Retry");
		click<GameOverButtonClick> ("Menu");
		click<PauseButtonClick> ("Pause");
		click<PauseButtonClick> ("Menu");
	}

	/// <summary>
	/// Each click builds a new object named after the button, because OnButton in the button
	/// scripts switches on button.name; SendMessage then calls OnClick on its single component.
	/// </summary>
	static void click<T> (string button) where T : MonoBehaviour, new()
	{
		GameObject gameObject = new GameObject (button);
		gameObject.AddComponent<T> ();
		gameObject.SendMessage ("OnClick");
		Console.WriteLine (typeof(T).Name + " " + button + ": scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
	}
}
