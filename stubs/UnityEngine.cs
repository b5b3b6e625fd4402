// Stand-in for the Unity engine: only the members that the game's scripts call, so that they
// build and run in a plain .NET process. The host (example/, tests/) plays the engine's part:
// it creates the objects, advances Time.time and sets Application.platform.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		public GameObject gameObject { get; internal set; }
	}

	public class GameObject
	{
		public string name;
		readonly List<MonoBehaviour> components = new List<MonoBehaviour> ();

		public GameObject (string name)
		{
			this.name = name;
		}

		// Attaches the component and calls its Awake, as the engine does.
		public T AddComponent<T> () where T : MonoBehaviour, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			call (component, "Awake");
			return component;
		}

		// Calls the named method on each component that has it, private ones included.
		public void SendMessage (string methodName)
		{
			foreach (MonoBehaviour component in components) {
				call (component, methodName);
			}
		}

		static void call (MonoBehaviour component, string methodName)
		{
			MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null) {
				method.Invoke (component, null);
			}
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public enum RuntimePlatform
	{
		WindowsPlayer,
		Android,
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName { get; private set; }

		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
		}
	}

	public static class Random
	{
	}

	// Kept in memory for the life of the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key)
		{
			lock (values) {
				object value;
				return values.TryGetValue (key, out value) ? (int)value : 0;
			}
		}

		public static void SetInt (string key, int value)
		{
			lock (values) {
				values [key] = value;
			}
		}

		public static string GetString (string key)
		{
			lock (values) {
				object value;
				return values.TryGetValue (key, out value) ? (string)value : "";
			}
		}

		public static void SetString (string key, string value)
		{
			lock (values) {
				values [key] = value;
			}
		}
	}

	public static class Time
	{
		public static float time;
		public static float timeScale = 1;
	}
}
