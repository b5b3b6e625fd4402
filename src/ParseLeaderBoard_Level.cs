/*
 * Leaderboard for the player's 16 levels, stored in the "Level" class with per-level fields named
 * "level_0" to "level_15". The constructor sets those keys and starts this class's createParse,
 * which finds or creates the player's row and starts over when a task fails or no record comes
 * back. createParseSuccess saves the row, writes fresh local totals into it, saves again, and then
 * asks cloud functions for the pass-level rank and for each passed level's rank. The results go
 * into ParseSave. sendValueByLevelUp uploads a single level, and getLeaderBoard_LevelUp fetches a
 * beat-out percentage.
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;


using System.Collections.Generic;
using Parse;



public class ParseLeaderBoard_Level:ParseLeaderBoard
{
	private const string _key_of_score_passlevel = "pass";
	private const string _key_of_score_star = "star";
	private const string _key_of_score_usedtime = "time";

	public ParseLeaderBoard_Level ()
	{
		// Makes per-level field names "level_" plus the index, for example "level_7".
		_key_of_score = "level"; 
		_key_of_classname = "Level";
		createParse();
	}



	private string levelString(int level)
	{
		return "_" + level;
	}


	protected void createParse()
	{
		this._udid = ParseSave.instance.udid_and_datatime;
		this._nickname = ParseSave.instance.nickname;
		if (Application.platform == RuntimePlatform.Android) {
			_os = "android";
		} else {
			_os = "pc";
		}

		Debug.Log("查找玩家信息");

		//查找UUID相同的玩家
		ParseQuery<ParseObject> query = ParseObject.GetQuery (this._key_of_classname).WhereEqualTo (_key_of_udid, _udid);
		query.CountAsync().ContinueWith(task => 
			{
				if(task.IsCompletedSuccessfully)
				{
					int count = task.Result;

					//没有玩家信息
					if (count == 0) 
					{

						gameScore = new ParseObject (_key_of_classname);

						gameScore.Add (_key_of_udid, _udid);
						gameScore.Add (_key_of_os, _os);
						gameScore.Add (_key_of_score_passlevel, 0);
						gameScore.Add (_key_of_score_usedtime, 0);
						gameScore.Add (_key_of_score_star, 0);
						gameScore.Add ("cheatMode", false);

						// Seeds all sixteen per-level fields with the local best times from
						// GameSave.
						for(int i=0;i<16;i++)
						{
							gameScore.Add (_key_of_score + levelString(i),GameSave.instance.getTimeBest(i));
						}

						Debug.Log ("没有玩家信息，创建用户成功");

						createParseSuccess ();
					} 
					else
					{
						query.FindAsync ().ContinueWith (temp =>
							{
								if(temp.IsCompletedSuccessfully)
								{
									IEnumerable<ParseObject> records = temp.Result;
									// Keeps the last record returned. An empty result leaves
									// gameScore as it was, so a null gameScore sends control back
									// into createParse.
									foreach (ParseObject record in records) 
									{
										gameScore = record;
									}
									if(gameScore != null)
									{
										Debug.Log("查找到:" + _key_of_classname +   " gameScore.ObjectId = " + gameScore.ObjectId);
										createParseSuccess ();	
									}
									else
									{
										createParse();
									}
								}
								else if(temp.IsFaulted || temp.IsCanceled)
								{
									createParse();
								}
								
															  
							});
					}
				}
				else if(task.IsCanceled || task.IsFaulted)
				{
					// A failed or cancelled count restarts the whole lookup from the start.
					createParse();
				}
					
			});
	}




	protected override void createParseSuccess()
	{
		// Nothing can be saved until createParse has set gameScore.
		if (gameScore == null) 
		{
			return;
		}
		// The first save stores the record as it stands. The continuation then copies fresh local
		// values into it and starts a second save without waiting for that save.
		gameScore.SaveAsync().ContinueWith(t => 
			{
				// Every upload marks the record with cheatMode true, although new records start
				// with false.
				gameScore["cheatMode"] = true;

				for(int i = 0;i<16;i++)
				{
					gameScore[_key_of_score + levelString(i)] = GameSave.instance.getTimeBest(i);
				}

				Debug.Log("********************* 上传星级 ：" + (GameSave.instance.getAllLevelStar() + GameSave.instance.ratedStars));
				Debug.Log("********************* 关卡 ：" + GameSave.instance.levelpass);
				Debug.Log("********************* 过关时间 ：" + GameSave.instance.passTime);

				// The uploaded star total is the stars earned across levels plus ratedStars.
				gameScore[_key_of_score_star] = GameSave.instance.getAllLevelStar()  + GameSave.instance.ratedStars;
				gameScore[_key_of_score_passlevel] = GameSave.instance.levelpass;
				gameScore[_key_of_score_usedtime] = GameSave.instance.passTime;

				gameScore.SaveAsync();

				// IsCompleted is also true for faulted and cancelled tasks, so the leaderboard
				// requests run even when the first save failed.
				if (t.IsCompleted) 
				{
					Debug.Log("t.success - start");
					
					
					//接收过关排行榜
					getLeaderBoard_PassLevel();


					//接收关卡数据
					for(int i = 0; i < 16; i ++)
					{
						//当关卡通关就接收
						if(GameSave.instance.getLevelState(i) == LevelState.Pass)
						{
							getLeaderBoard_Level(i,GameSave.instance.getTimeBest(i));		
						}
						
					}
				}
				
			});
		
	}



	/// <summary>
	/// Sends the same leaderboard requests as createParseSuccess, but saves nothing first.
	/// </summary>
	public void updateAllValue()
	{
				//接收过关排行榜
				getLeaderBoard_PassLevel();
				
				
				//接收关卡数据
				for(int i = 0; i < 16; i ++)
				{
					//当关卡通关就接收
					if(GameSave.instance.getLevelState(i) == LevelState.Pass)
					{
						getLeaderBoard_Level(i,GameSave.instance.getTimeBest(i));		
					}
					
				}
	}
	
	/// <summary>
	/// Uploads one level's best time along with the totals, using the same two-save order as
	/// createParseSuccess.
	/// </summary>
	public void sendValueByLevelUp(int level)
	{
		
		
		if (gameScore == null) 
		{
			return;
		}
		
		gameScore.SaveAsync().ContinueWith(t => 
			{
				gameScore["cheatMode"] = true;
				
				gameScore[_key_of_score + levelString(level)] = GameSave.instance.getTimeBest(level);
				
				gameScore[_key_of_score_passlevel] = GameSave.instance.levelpass;
				gameScore[_key_of_score_usedtime] = GameSave.instance.passTime;
				gameScore[_key_of_score_star] = GameSave.instance.getAllLevelStar() + GameSave.instance.ratedStars;
				gameScore.SaveAsync();

				if (t.IsCompleted) 
				{
					Debug.Log("t.success setUsedTime");
					
				
				}
				
			});
		
	}
	
	

	private void getLeaderBoard_PassLevel()
	{
		Dictionary<string, object> dict = new Dictionary<string, object> ();
		// The cloud function identifies the player by the id sent under nPlayerName.
		dict.Add ("nPlayerName", ParseSave.instance.udid_and_datatime);
	
		ParseCloud.CallFunctionAsync<object>("getLeaderBoard_PassLevel",dict).ContinueWith(t => 
			{
			
				// While isLevelScene is true, every reply, successful or not, starts another
				// request, so the value keeps refreshing until the flag turns false.
				if(ParseManager.instance.isLevelScene) 
				{ 
					Debug.Log ("getLeaderBoard_PassLevel 再次接收");
					getLeaderBoard_PassLevel();
				}
				if (t.IsCompletedSuccessfully) 
				{
		
					Debug.Log ("IsCompleted getLeaderBoard_PassLevel t.Result:" + int.Parse (t.Result.ToString ()));
					// The reply is parsed as an int from its string form; a non-numeric reply
					// makes int.Parse throw inside the continuation.
					ParseSave.instance.leader_max_star_and_min_time = int.Parse (t.Result.ToString ());
					
				}
				
			});
	}
	
	private void getLeaderBoard_Level(int level,int time)
	{
		Dictionary<string, object> dict = new Dictionary<string, object> ();
		dict.Add ("nTime", time);
		// nLevel carries the field name, so level 4 sends "level_4" together with the local best
		// time in nTime.
		dict.Add ("nLevel", _key_of_score + levelString(level));
		ParseCloud.CallFunctionAsync<object>("getLeaderBoard_Level",dict).ContinueWith(t => 
			{
			Debug.Log ("接收关卡 " + level + " 数据完成");
				if (t.IsCompletedSuccessfully) 
				{
					// Here a new request is made only after a successful reply while isLevelScene
					// is true.
					if(ParseManager.instance.isLevelScene)  
					{ 
						Debug.Log ("关卡列表 接收关卡" + level + "再次接收");
						getLeaderBoard_Level(level,time);
					}
					Debug.Log ("***************** t.Result.ToString() = " + t.Result.ToString());
					int nCount = int.Parse (t.Result.ToString ());


					ParseSave.instance.setLeaderBoard_of_level (level, nCount);
				}
				else if(t.IsCanceled || t.IsFaulted)
				{

					// A failed or cancelled call is retried whatever the scene flag says.
					Debug.Log ("接收关卡" + level + "数据失败，重新接收");
					getLeaderBoard_Level(level,time);
				
				}
				
			});
	}
	
	public void getLeaderBoard_LevelUp(int level,int time)
	{
		Dictionary<string, object> dict = new Dictionary<string, object> ();
		dict.Add ("nTime", time);
		dict.Add ("nLevel", _key_of_score + levelString(level));
		
		Debug.Log (" _key_of_score + levelString(level) = " + _key_of_score + levelString (level));
		ParseCloud.CallFunctionAsync<object>("getLeaderBoard_LevelUp",dict).ContinueWith(t => 
			{

			Debug.Log ("~~~~~~~~~~接收完成 BeatOut~~~~~~~~");
				if (t.IsCompletedSuccessfully) 
				{

				Debug.Log ("~~~~~~~~~~IsCompleted BeatOut~~~~~~~~");
				Debug.Log ("~~~~~~~~~~t.Result BeatOut~~~~~~~~" + t.Result.ToString());
				float fCount = float.Parse (t.Result.ToString ());
					Debug.Log ("~~~~~~~~~~nCount BeatOut~~~~~~~~" + fCount);
					// The reply is a fraction converted to a truncated whole percent: 0.756
					// becomes 75.
					int count = (int)(fCount * 100);
					Debug.Log ("~~~~~~~~~~nCount BeatOut~~~~~~~~" + count);
					ParseSave.instance.setBeatout_pre (count);
					
				}
				
			});
	}
	

}
