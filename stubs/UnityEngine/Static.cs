// Stand-in for the Unity engine (not Unity): Time, Application, Input, Screen, PlayerPrefs, WaitForSeconds
// and the enums the game names. It plays a phone: no editor, no mouse but the first finger.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>The frame's length times timeScale, so 0 while time is frozen.</summary>
		public static float deltaTime { get; internal set; }
		/// <summary>Game time since the level was loaded.</summary>
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Application
	{
		public static bool isEditor => false;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Takes effect at the end of the frame; statics are kept.</summary>
		public static void LoadLevel(string name) => Host.pendingLevel = name;
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static int touchCount => Host.touches.Count;
		public static Touch GetTouch(int index) => Host.touches[index];
		public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && touchCount > 0 && GetTouch(0).phase == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => button == 0 && touchCount > 0 && GetTouch(0).phase == TouchPhase.Ended;
		public static Vector3 mousePosition => touchCount > 0 ? (Vector3)GetTouch(0).position : Vector3.zero;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true;
	}

	/// <summary>Kept in a file, so values survive a restart: PLAYERPREFS names it, else one in the temp folder.</summary>
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(Path.GetTempPath(), "runner-playerprefs.txt");
		static Dictionary<string, int> values;
		static string loadedFrom;

		static Dictionary<string, int> Values()
		{
			if (loadedFrom != path)
			{
				loadedFrom = path;
				values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
			return values;
		}

		public static int GetInt(string key) => Values().TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value) { Values()[key] = value; Save(); }
		public static void DeleteAll() { Values().Clear(); Save(); }
		public static void Save() => File.WriteAllLines(path, Values().Select(p => p.Key + "=" + p.Value));
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { E, Q, R, W }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum RuntimePlatform { Android, IPhonePlayer }
	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
