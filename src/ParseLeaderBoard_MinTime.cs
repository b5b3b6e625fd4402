/*
 * Fetches per-level minimum times from a Parse class and stores them in ParseSave. The constructor
 * sets the field-name prefix and class name, then starts createParse. createParse counts and then
 * fetches the class's objects, keeps one as gameScore, and calls createParseSuccess, which copies
 * 16 level fields into ParseSave. Failed or cancelled tasks call createParse again.
 * getLeaderBoard_BestResult sends a level's best time to a cloud function and stores a
 * '|'-separated reply as level minimum times.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;

public class ParseLeaderBoard_MinTime: ParseLeaderBoard {

	public ParseLeaderBoard_MinTime(){
		// Field names are this prefix joined with levelString(i).
		_key_of_score = "level";
		_key_of_classname = "QtyTime";

		createParse ();
	}

	protected void createParse(){
		Debug.Log("查找最短时间列表");
		
		ParseQuery<ParseObject> query = ParseObject.GetQuery(_key_of_classname);
		
		query.CountAsync().ContinueWith(task => {
			if (!task.IsCompletedSuccessfully)
			{
				if (task.IsFaulted || task.IsCanceled ){
					createParse();
				}
				return ;
			}
			
			query.FindAsync().ContinueWith(temp =>{
				if (temp.IsCompletedSuccessfully){
					IEnumerable<ParseObject> resultList = temp.Result;
					
					foreach (var result in resultList)
					{
						// Each pass overwrites gameScore, so the last returned object is kept; an
						// empty result leaves gameScore as it was.
						gameScore = result;
					}
					
					if (gameScore != null){
						Debug.Log("查找到:" + _key_of_classname + " gameScore.ObjectId = " + gameScore.ObjectId);
						createParseSuccess();
					}else{
						createParse();
					}
				}else if (temp.IsFaulted || temp.IsCanceled ){
					createParse();
				}
			});
		});
	}

	protected override void createParseSuccess(){
		if (gameScore == null){
			createParse();
			return;
		}
		
		for(int i = 0; i < 16; i ++){
			ParseSave.instance.setMinTime_of_level(i, gameScore.Get<int>(_key_of_score + levelString (i))); 
		}
	}

	public void getLeaderBoard_BestResult(int level){
		int time = GameSave.instance.getTimeBest (level);
		// Best times below 4 are not sent.
		if (time < 4)return;

		Debug.Log("上传最好成绩 level = " + level + "  time =" + time);

		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict.Add("nTime", time);
		dict.Add("nLevel", _key_of_score + levelString (level));
		
		ParseCloud.CallFunctionAsync<object>("getLeaderBoard_BestResult", dict).ContinueWith(task =>
		           {
			if (task.IsCanceled || task.IsFaulted){
				getLeaderBoard_BestResult(level);
			}else if (task.IsCompleted){
				string[] arrStr = task.Result.ToString().Split('|');
				Debug.Log("arrStr.Length = " + arrStr.Length);
				
				// Only a reply of exactly 17 parts is used; the 17th part is never stored.
				if (arrStr.Length != 17){
					return;
				}
				
				for (int i= 0; i < arrStr.Length; ++ i){
					if (i < 16){
						ParseSave.instance.setMinTime_of_level(i,  System.Convert.ToInt32(arrStr[i]));
					}
				}
				
			}
		});
	}
}
