/*
 * Base class for a leaderboard that keeps one Parse record per player. createParse reads the
 * player id and nickname from ParseSave and tags the platform as "android" or "pc". It then counts
 * rows of the subclass's class whose player-name field equals that id. If there are none, it
 * builds a new, not yet saved record with score, id, os and cheatMode false; otherwise it fetches
 * the matching rows. In both cases it ends by calling createParseSuccess, which each subclass
 * implements.
 */
using System.Collections;
using System.Collections.Generic;
using Parse;

using System;
using UnityEngine;
using Random = UnityEngine.Random;
using ExitGames.Client.Photon;



public abstract class ParseLeaderBoard
{
	protected const string _key_of_udid = "playerName";
	protected const string _key_of_nickname = "nickname";
	protected string _key_of_score = "score";
	protected string _key_of_os = "os";
	/// <summary>
	/// Left unset here; subclasses assign it before the lookup, because both the query and any new
	/// record use it as the class name.
	/// </summary>
	protected string _key_of_classname;

	protected string _udid;
	protected string _nickname;
	protected int _score;
	protected string _os;

	protected ParseObject gameScore;

	protected ParseLeaderBoard ()
	{

	}


	protected void createParse ()
	{
		this._udid = ParseSave.instance.udid_and_datatime;
		this._nickname = ParseSave.instance.nickname;
		if (Application.platform == RuntimePlatform.Android) {
			_os = "android";
		} else {
			_os = "pc";
		}

		ParseQuery<ParseObject> query = ParseObject.GetQuery (this._key_of_classname).WhereEqualTo (_key_of_udid, _udid);
		query.CountAsync ().ContinueWith (t => {

			int count = t.Result;

			if (count == 0) {

				gameScore = new ParseObject (_key_of_classname);
					
				gameScore.Add (_key_of_score, _score);
				gameScore.Add (_key_of_udid, _udid);
				gameScore.Add (_key_of_os, _os);
				gameScore.Add ("cheatMode", false);
					
				createParseSuccess ();

				Debug.Log (_key_of_classname + "Count = " + count + " gameScore.ObjectId = " + gameScore.ObjectId);
			} else {
					
				query.FindAsync ().ContinueWith (temp => {

					IEnumerable<ParseObject> records = temp.Result;


					// With several matching records, createParseSuccess runs once per record, and
					// gameScore ends on the last one.
					foreach (ParseObject record in records) {

						gameScore = record;

						Debug.Log (_key_of_classname + "Count = " + count + " gameScore.ObjectId = " + gameScore.ObjectId);

						createParseSuccess ();
					}






				});

			}



		});


	}

	protected abstract void createParseSuccess ();


	protected string levelString (int level)
	{
		// Suffix for per-level field names: level 3 gives "_3".
		return "_" + level;
	}


}
