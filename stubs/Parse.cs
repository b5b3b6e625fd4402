// Stand-in for the Parse client SDK and the game's Parse backend: the stored objects and the four
// cloud functions are kept in memory in this process; nothing goes over the network.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		// The backend's store: one saved copy of each object.
		internal static readonly List<ParseObject> store = new List<ParseObject> ();
		internal readonly string className;
		internal Dictionary<string, object> fields = new Dictionary<string, object> ();

		// The backend starts with one "QtyTime" object and no world record yet.
		static ParseObject ()
		{
			ParseObject minTimes = new ParseObject ("QtyTime");
			for (int i = 0; i < 16; i++) {
				minTimes.Add ("level_" + i, 0);
			}
			minTimes.SaveAsync ();
		}

		public ParseObject (string className)
		{
			this.className = className;
		}

		public string ObjectId { get; internal set; }

		public object this [string key] {
			get { return fields [key]; }
			set { fields [key] = value; }
		}

		public void Add (string key, object value)
		{
			fields.Add (key, value);
		}

		public T Get<T> (string key)
		{
			return (T)Convert.ChangeType (fields [key], typeof(T));
		}

		// The fields are sent when it is called; the first save gives the object its id.
		public Task SaveAsync ()
		{
			lock (store) {
				ParseObject saved = store.Find (o => o.ObjectId == ObjectId);
				if (saved == null) {
					ObjectId = Guid.NewGuid ().ToString ("N");
					saved = new ParseObject (className) { ObjectId = ObjectId };
					store.Add (saved);
				}
				saved.fields = new Dictionary<string, object> (fields);
			}
			return Task.CompletedTask;
		}

		internal int time (string column)
		{
			return Convert.ToInt32 (fields [column]);
		}

		public static ParseQuery<ParseObject> GetQuery (string className)
		{
			return new ParseQuery<ParseObject> (className, o => true);
		}
	}

	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		readonly Func<ParseObject, bool> where;

		// A test's own call sets these: that many next counts or searches fail, as when the device is offline.
		public static int countFailures, findFailures;

		internal ParseQuery (string className, Func<ParseObject, bool> where)
		{
			this.className = className;
			this.where = where;
		}

		public ParseQuery<T> WhereEqualTo (string key, object value)
		{
			return new ParseQuery<T> (className, o => where (o) && o.fields.ContainsKey (key) && Equals (o.fields [key], value));
		}

		public Task<int> CountAsync ()
		{
			if (countFailures > 0) {
				countFailures--;
				return Task.FromException<int> (new Exception ("offline"));
			}
			return Task.FromResult (find ().Count);
		}

		public Task<IEnumerable<T>> FindAsync ()
		{
			if (findFailures > 0) {
				findFailures--;
				return Task.FromException<IEnumerable<T>> (new Exception ("offline"));
			}
			return Task.FromResult (find ().Select (o => (T)new ParseObject (className) { ObjectId = o.ObjectId, fields = new Dictionary<string, object> (o.fields) }));
		}

		internal List<ParseObject> find ()
		{
			lock (ParseObject.store) {
				return ParseObject.store.Where (o => o.className == className && where (o)).ToList ();
			}
		}
	}

	public static class ParseCloud
	{
		static readonly Dictionary<string, Func<IDictionary<string, object>, object>> functions = new Dictionary<string, Func<IDictionary<string, object>, object>> {
			// The player's place, most star first, then least time.
			{ "getLeaderBoard_PassLevel", p => {
					List<ParseObject> players = ParseObject.GetQuery ("Level").find ();
					ParseObject me = players.First (o => Equals (o ["playerName"], p ["nPlayerName"]));
					return 1 + players.Count (o => o.time ("star") > me.time ("star") || (o.time ("star") == me.time ("star") && o.time ("time") < me.time ("time")));
				}
			},
			// The place of nTime among the passed times (0 is not passed) of the column nLevel.
			{ "getLeaderBoard_Level", p => {
					string column = (string)p ["nLevel"];
					int nTime = Convert.ToInt32 (p ["nTime"]);
					return 1 + ParseObject.GetQuery ("Level").find ().Count (o => o.time (column) > 0 && o.time (column) < nTime);
				}
			},
			// The share of players whose time is worse than nTime: greater, or not passed.
			{ "getLeaderBoard_LevelUp", p => {
					string column = (string)p ["nLevel"];
					int nTime = Convert.ToInt32 (p ["nTime"]);
					List<ParseObject> players = ParseObject.GetQuery ("Level").find ();
					return (double)players.Count (o => o.time (column) > nTime || o.time (column) == 0) / players.Count;
				}
			},
			// Lowers the world record of nLevel to nTime, then answers the 16 records.
			{ "getLeaderBoard_BestResult", p => {
					lock (ParseObject.store) {
						ParseObject minTimes = ParseObject.store.First (o => o.className == "QtyTime");
						string column = (string)p ["nLevel"];
						int nTime = Convert.ToInt32 (p ["nTime"]);
						if (minTimes.time (column) == 0 || nTime < minTimes.time (column)) {
							minTimes [column] = nTime;
						}
						return string.Concat (Enumerable.Range (0, 16).Select (i => minTimes ["level_" + i] + "|"));
					}
				}
			},
		};

		// An unknown name gives a faulted task.
		public static Task<T> CallFunctionAsync<T> (string name, IDictionary<string, object> parameters)
		{
			return Task.Run (() => (T)functions [name] (parameters));
		}
	}
}
