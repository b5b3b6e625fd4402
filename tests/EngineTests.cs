/*
 * Checks the game scripts with the test acting as the engine. The share messages are checked
 * against the level number and the seconds used. The pause and game-over buttons are checked
 * against the loaded scene and the time scale. Each test creates its own objects, so every
 * singleton points at the newest one.
 */
using UnityEngine;
using Xunit;

// The tests share static state (singletons, PlayerPrefs, the Parse stand-in's store).
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class EngineTests
{
	[Fact]
	public void ShareMessagesShowLevelTimeAndStars ()
	{
		// nLevel is zero-based, so index 4 has to show as level 5.
		GameConfig.nLevel = 4;
		Time.time = 100;
		new GameObject ("CountDown").AddComponent<CountDown> ();
		// The clock read 100 when CountDown woke, so the seconds used are (int)12.7 = 12, the
		// number in every expected message.
		Time.time = 112.7f;
		LevelUpLayer layer = new GameObject ("LevelUpLayer").AddComponent<LevelUpLayer> ();
		LanguageBase english = new LanguageEnglish (), chinese = new LanguageChinese ();

		layer._StarNum = 3;
		Assert.Equal ("<Parking3D Bus>, level 5, i got three stars in 12 seconds.dude,come on and try.", english._messageOfSocial (SocialMode.LevelUp));
		Assert.Equal ("《停车大师3D:巴士版》关卡5，我只花了12秒就拿到了的三星评分。", chinese._messageOfSocial (SocialMode.LevelUp));
		// With two stars, the expected wording leaves out the stars and says only that the level
		// was passed.
		layer._StarNum = 2;
		Assert.Equal ("<Parking3D Bus>, i passed level 5 in 12 seconds.dude,come on and try.", english._messageOfSocial (SocialMode.LevelUp));
		Assert.Equal ("《停车大师3D:巴士版》，我只花了12秒就过了第5关。", chinese._messageOfSocial (SocialMode.LevelUp));
		Assert.Contains ("level  5,", english._messageOfSocial (SocialMode.Hard));
		Assert.Contains ("关卡 5 过不去了", chinese._messageOfSocial (SocialMode.Hard));
		Assert.StartsWith ("Enjoy the fun of driving!", english._messageOfSocial (SocialMode.Main));
	}

	static void click<T> (string button) where T : MonoBehaviour, new()
	{
		GameObject gameObject = new GameObject (button);
		gameObject.AddComponent<T> ();
		gameObject.SendMessage ("OnClick");
	}

	[Fact]
	public void GameOverButtonsRetryOrGoToTheLevelList ()
	{
		new GameObject ("GameOverButtons").AddComponent<GameOverButtons> ();
		// Loading a known scene first lets the test check that Retry reloads that same scene.
		Application.LoadLevel ("Game");
		click<GameOverButtonClick> ("Retry");
		Assert.Equal ("Game", Application.loadedLevelName);
		click<GameOverButtonClick> ("Menu");
		Assert.Equal ("Level", Application.loadedLevelName);
	}

	[Fact]
	public void PauseButtonsStopAndRestartTime ()
	{
		new GameObject ("PauseButtons").AddComponent<PauseButtons> ();
		Application.LoadLevel ("Game");
		click<PauseButtonClick> ("Pause");
		Assert.Equal (0, Time.timeScale);
		click<PauseButtonClick> ("Resume");
		Assert.Equal (1, Time.timeScale);
		click<PauseButtonClick> ("Pause");
		// Pausing before Retry checks that Retry also sets the time scale back to 1.
		click<PauseButtonClick> ("Retry");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("Game", Application.loadedLevelName);
		click<PauseButtonClick> ("Pause");
		click<PauseButtonClick> ("Menu");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("Level", Application.loadedLevelName);
	}
}
