/*
 * Drives the two leaderboard classes against the in-memory Parse store. Their answers arrive on
 * other threads and land in ParseSave, so each test first writes a marker into a ParseSave field
 * (0 or -1) and then polls until the field changes. PlayerPrefs and the store last for the whole
 * process, so each test uses its own udid and resets the player's saved progress. Expected ranks
 * either ignore other players or count them.
 */
using System;
using System.Linq;
using System.Threading;
using Parse;
using UnityEngine;
using Xunit;

public class LeaderBoardTests
{
	/// <summary>
	/// Polls about every 10 ms for at most 500 rounds, about five seconds; the final assert turns a
	/// timeout into a test failure instead of a hang.
	/// </summary>
	static void waitFor (Func<bool> done)
	{
		for (int i = 0; i < 500 && !done (); i++) {
			Thread.Sleep (10);
		}
		Assert.True (done ());
	}

	// A player who has passed nothing yet, in the level being played.
	static void newPlayer (string udid)
	{
		// Game rather than Level keeps isLevelScene false while the player is set up.
		Application.LoadLevel ("Game");
		PlayerPrefs.SetString ("udid_and_datatime", udid);
		// Clears the time and stars left in the shared PlayerPrefs by earlier tests before marking
		// every level as not passed.
		for (int i = 0; i < 16; i++) {
			passLevel (i, 0, 0);
			PlayerPrefs.SetInt ("levelState" + i, (int)LevelState.NotPass);
		}
		PlayerPrefs.SetInt ("ratedStars", 0);
		PlayerPrefs.SetInt ("levelpass", 0);
		PlayerPrefs.SetInt ("passTime", 0);
	}

	static void passLevel (int level, int time, int star)
	{
		PlayerPrefs.SetInt ("levelState" + level, (int)LevelState.Pass);
		PlayerPrefs.SetInt ("timeBest" + level, time);
		PlayerPrefs.SetInt ("levelStar" + level, star);
	}

	/// <summary>
	/// Zero works as the marker because the overall rank is computed as 1 plus a count, so it is at
	/// least 1 once an answer arrives.
	/// </summary>
	static ParseManager start ()
	{
		ParseSave.instance.leader_max_star_and_min_time = 0;
		ParseManager manager = new GameObject ("ParseManager").AddComponent<ParseManager> ();
		waitFor (() => ParseSave.instance.leader_max_star_and_min_time != 0);
		return manager;
	}

	static ParseObject record (string udid)
	{
		// Single fails if the player has no record or more than one, so it also catches a
		// duplicate upload.
		return ParseObject.GetQuery ("Level").WhereEqualTo ("playerName", udid).FindAsync ().Result.Single ();
	}

	// Another player's record, as their game saves it.
	static void otherPlayer (int level, int time, int star, int usedTime)
	{
		// A new Guid name means each call adds another player. Only the given level has a time,
		// and 0 counts as not passed in the rank queries.
		ParseObject other = new ParseObject ("Level");
		other.Add ("playerName", Guid.NewGuid ().ToString ());
		for (int i = 0; i < 16; i++) {
			other.Add ("level_" + i, i == level ? time : 0);
		}
		other.Add ("star", star);
		other.Add ("time", usedTime);
		other.SaveAsync ();
	}

	[Fact]
	public void PlayerRecordIsMadeOnceThenRanked ()
	{
		newPlayer ("record-player");
		passLevel (0, 25, 3);
		passLevel (1, 40, 3);
		// 494 rated stars plus 3 + 3 level stars give the 500 expected in the record.
		PlayerPrefs.SetInt ("ratedStars", 494);
		PlayerPrefs.SetInt ("levelpass", 2);
		PlayerPrefs.SetInt ("passTime", 65);
		// Another player passed level 0 in 20 seconds, faster than 25, so level 0 ranks 2. Its
		// level 1 time of 0 means not passed, so level 1 ranks 1.
		otherPlayer (0, 20, 0, 0);
		for (int i = 0; i < 3; i++) {
			// Level 2 was never passed, so its -1 marker is expected to stay.
			ParseSave.instance.setLeaderBoard_of_level (i, -1);
		}
		ParseManager manager = start ();

		ParseObject saved = record ("record-player");
		Assert.Equal ("pc", saved ["os"]);
		Assert.Equal (new object[] { 500, 2, 65, 25, 40, 0 }, new[] { "star", "pass", "time", "level_0", "level_1", "level_2" }.Select (key => saved [key]));
		Assert.Equal (1, ParseSave.instance.leader_max_star_and_min_time);
		waitFor (() => ParseSave.instance.getLeaderBoard_of_level (0) == 2 && ParseSave.instance.getLeaderBoard_of_level (1) == 1);
		Assert.Equal (-1, ParseSave.instance.getLeaderBoard_of_level (2));

		// Marks the world records so the test can tell when start's load of them has finished.
		ParseSave.instance.setMinTime_of_level (15, -1);
		start ();
		// The same ObjectId shows the second start found the existing record instead of saving a
		// new one.
		Assert.Equal (saved.ObjectId, record ("record-player").ObjectId);

		// Offline for a moment: a failed count, then a failed search, are asked again. Waiting for the
		// world records from start () lets their search pass first, so that it takes neither failure.
		waitFor (() => ParseSave.instance.getMinTime_of_level (15) != -1);
		ParseSave.instance.leader_max_star_and_min_time = 0;
		ParseQuery<ParseObject>.countFailures = 1;
		ParseQuery<ParseObject>.findFailures = 1;
		// Constructing the leaderboard alone is expected to send its requests again.
		new ParseLeaderBoard_Level ();
		waitFor (() => ParseSave.instance.leader_max_star_and_min_time != 0);

		// The same stars in less time rank higher; in more time, lower. Nothing is uploaded again.
		otherPlayer (0, 0, 500, 60);
		// Both players tie the 500 stars. The stored time is 65, so the rank is 1 + 1 = 2: only
		// the 60-second player is ahead.
		otherPlayer (0, 0, 500, 70);
		PlayerPrefs.SetInt ("passTime", 99);
		ParseSave.instance.leader_max_star_and_min_time = 0;
		manager.leaderBoard_Level.updateAllValue ();
		waitFor (() => ParseSave.instance.leader_max_star_and_min_time == 2);
		// The record keeps 65, yet the message uses the local passTime of 99 together with the
		// rank from the stored time.
		Assert.Equal (65, record ("record-player") ["time"]);
		Assert.Equal ("[FFFFFF]You takes [EE5555]99[FFFFFF] seconds to get [EE5555]500[FFFFFF] stars,world ranking [EE5555]2[FFFFFF].[FFFFFF]",
			new LanguageEnglish ()._messageOfLeaderStar (GameSave.instance.passTime, GameSave.instance.getAllLevelStar () + GameSave.instance.ratedStars, ParseSave.instance.leader_max_star_and_min_time));

		Application.platform = RuntimePlatform.Android;
		newPlayer ("android-player");
		start ();
		// The platform is set back right after start, which waits for the record, so later tests
		// see WindowsPlayer.
		Application.platform = RuntimePlatform.WindowsPlayer;
		Assert.Equal ("android", record ("android-player") ["os"]);
	}

	[Fact]
	public void LevelUpUploadsTheBestTimeAndTotals ()
	{
		newPlayer ("levelup-player");
		ParseManager manager = start ();
		passLevel (5, 33, 2);
		// Level index 5 in 33 seconds with 2 stars; the totals expected are star 2, pass 1 and
		// time 33.
		PlayerPrefs.SetInt ("levelpass", 1);
		PlayerPrefs.SetInt ("passTime", 33);
		manager.leaderBoard_Level.sendValueByLevelUp (5);
		waitFor (() => (int)record ("levelup-player") ["level_5"] == 33);
		ParseObject saved = record ("levelup-player");
		Assert.Equal (new object[] { 2, 1, 33 }, new[] { "star", "pass", "time" }.Select (key => saved [key]));
	}

	[Fact]
	public void LevelUpShowsTheShareOfPlayersBeaten ()
	{
		newPlayer ("share-player");
		ParseManager manager = start ();
		otherPlayer (6, 10, 0, 0);
		otherPlayer (6, 20, 0, 0);
		otherPlayer (6, 30, 0, 0);
		// All but the times 10 and 20 are worse than 20, those that have not passed level 7 too.
		int players = ParseObject.GetQuery ("Level").CountAsync ().Result;
		// Players whose level 7 time is worse than 20 count as beaten, and so does this player
		// with 0. The share is converted through float and truncated; for example, 8 of 10 players
		// give 80.
		int beaten = (int)((float)((double)(players - 2) / players) * 100);
		// -1 marks the percentage as not yet answered.
		ParseSave.instance.setBeatout_pre (-1);
		manager.leaderBoard_Level.getLeaderBoard_LevelUp (6, 20);
		waitFor (() => ParseSave.instance.getBeatout_pre () == beaten);
		Assert.Equal ("[FFFFFF]你已击败世界[FFFFFF]" + beaten + "%[FFFFFF]玩家！[FFFFFF]", new LanguageChinese ()._messageOfLeaderLevelUp (ParseSave.instance.getBeatout_pre ()));
	}

	[Fact]
	public void WorldRecordsAreLoadedAndOnlyLowered ()
	{
		// -1 on all 16 levels marks the world records as not loaded.
		for (int i = 0; i < 16; i++) {
			ParseSave.instance.setMinTime_of_level (i, -1);
		}
		newPlayer ("record-holder");
		passLevel (7, 3, 1);
		ParseManager manager = start ();
		waitFor (() => ParseSave.instance.getMinTime_of_level (15) != -1);
		ParseObject minTimes = ParseObject.GetQuery ("QtyTime").FindAsync ().Result.Single ();
		// The loaded records must match the 16 columns of the stored QtyTime object.
		Assert.Equal (Enumerable.Range (0, 16).Select (i => minTimes.Get<int> ("level_" + i)), Enumerable.Range (0, 16).Select (ParseSave.instance.getMinTime_of_level));

		ParseSave.instance.setMinTime_of_level (15, -1);
		ParseQuery<ParseObject>.countFailures = 1;
		ParseQuery<ParseObject>.findFailures = 1;
		// A failed count and then a failed search are expected to be asked again until the records
		// load.
		new ParseLeaderBoard_MinTime ();
		waitFor (() => ParseSave.instance.getMinTime_of_level (15) != -1);

		manager.leaderBoard_MinTime.getLeaderBoard_BestResult (7);
		passLevel (8, 12, 1);
		manager.leaderBoard_MinTime.getLeaderBoard_BestResult (8);
		// The stored record for level 8 starts at 0, which means none yet, so 12 becomes the
		// record.
		waitFor (() => ParseSave.instance.getMinTime_of_level (8) == 12);
		Assert.Equal (0, ParseSave.instance.getMinTime_of_level (7));

		// A slower 20 seconds must leave the record at 12; the -1 marker shows when the answer has
		// come back.
		passLevel (8, 20, 1);
		ParseSave.instance.setMinTime_of_level (8, -1);
		manager.leaderBoard_MinTime.getLeaderBoard_BestResult (8);
		waitFor (() => ParseSave.instance.getMinTime_of_level (8) != -1);
		Assert.Equal ("[FFFFFF](The world record is [FFFFFF]12[FFFFFF] seconds in this level.)[FFFFFF]", new LanguageEnglish ()._messageOfMinTimeOfLevel (ParseSave.instance.getMinTime_of_level (8)));
	}

	[Fact]
	public void LevelListAsksForRanksUntilItIsLeft ()
	{
		newPlayer ("level-list-player");
		passLevel (9, 30, 1);
		PlayerPrefs.SetInt ("passTime", 30);
		ParseManager manager = start ();
		// Level index 9 passed in 30 seconds, which nobody else has, so the player ranks 1.
		waitFor (() => ParseSave.instance.getLeaderBoard_of_level (9) == 1);
		int leader = ParseSave.instance.leader_max_star_and_min_time;

		Application.LoadLevel ("Level");
		ParseSave.instance.setLeaderBoard_of_level (9, -1);
		ParseSave.instance.leader_max_star_and_min_time = 0;
		// In the Level scene, with both fields marked, a single updateAllValue should bring back
		// the same ranks.
		manager.leaderBoard_Level.updateAllValue ();
		waitFor (() => ParseSave.instance.getLeaderBoard_of_level (9) == 1 && ParseSave.instance.leader_max_star_and_min_time == leader);
		// No further call is made here: a faster player with equal stars should show up as rank 2
		// and as one more place overall while the Level scene stays loaded.
		otherPlayer (9, 10, 1, 5);
		waitFor (() => ParseSave.instance.getLeaderBoard_of_level (9) == 2 && ParseSave.instance.leader_max_star_and_min_time == leader + 1);

		Application.LoadLevel ("Game");
		// The first pause lets any request already underway finish. The second shows that no new
		// answer overwrites the marker once the Game scene is loaded.
		Thread.Sleep (100);
		ParseSave.instance.setLeaderBoard_of_level (9, -1);
		Thread.Sleep (100);
		Assert.Equal (-1, ParseSave.instance.getLeaderBoard_of_level (9));
	}
}
