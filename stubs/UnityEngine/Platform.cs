// Stand-ins for UnityEngine's Time, Input, Touch, Screen, Application, QualitySettings, Resources, TextAsset, Debug and WWW:
// time, input and screen come from the host (EngineHost); settings keep their values; nothing is drawn.
using System;
using System.Globalization;
using System.IO;
using System.Net;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return EngineHost.DeltaTime; } }
		/// <summary>
		/// Counts 0.02 seconds per frame whatever deltaTime says, so frame 50 reads 1. Unity's
		/// Time.time adds up the frames' real scaled durations instead.
		/// </summary>
		public static float time { get { return (float)(EngineHost.frame * 0.02); } }
	}

	// What the host set with EngineHost.SetInput, from the frame after.
	public static class Input
	{
		public static int touchCount { get { return EngineHost.touches.Length; } }
		public static Touch[] touches { get { return (Touch[])EngineHost.touches.Clone(); } }
		/// <summary>
		/// Only button 0 can report true here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && EngineHost.mouseUp; }
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }

		static Screen() { Reset(); }

		/// <summary>
		/// fullscreen is ignored and nothing is resized; only the reported width and height change.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}

		internal static void Reset()
		{
			SetResolution(1080, 1920, true);
			orientation = ScreenOrientation.Portrait;
			autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
		}
	}

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class Application
	{
		// A desktop player: neither Android nor iPhone.
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		// The host sets it.
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "UnityPersistentData");

		public static int targetFrameRate { get; set; } = -1;

		// From the current culture.
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentCulture;
				switch (c.TwoLetterISOLanguageName)
				{
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					case "en": return SystemLanguage.English;
					case "zh":
						string n = c.Name;
						return n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		/// <summary>
		/// Only writes the URL to the log sink, if one is set. Unity opens it in the system
		/// browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			if (EngineHost.LogSink != null) EngineHost.LogSink("OpenURL: " + url);
		}

		/// <summary>
		/// Only raises a flag for the host to read. Unity's Quit shuts the player down.
		/// </summary>
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

	public static class QualitySettings
	{
		public static int antiAliasing { get; set; }
		public static ShadowQuality shadows { get; set; }
		public static int vSyncCount { get; set; }

		static QualitySettings() { Reset(); }

		internal static void Reset()
		{
			antiAliasing = 0;
			shadows = ShadowQuality.All;
			vSyncCount = 1;
		}
	}

	public enum ShadowQuality { Disable, HardOnly, All }

	public static class Resources
	{
		// What the host registered under that path, else a TextAsset from a file Resources/<path>.* beside the program.
		public static Object Load(string path)
		{
			Object o;
			if (EngineHost.assets.TryGetValue(path, out o)) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(file), name = Path.GetFileName(file);
			if (!Directory.Exists(dir)) return null;
			string[] found = Directory.GetFiles(dir, name + ".*");
			Array.Sort(found, StringComparer.Ordinal);
			foreach (string f in found)
				if (!f.EndsWith(".meta", StringComparison.Ordinal)) return new TextAsset(File.ReadAllText(f)) { name = name };
			return null;
		}
	}

	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}

	// Through EngineHost.LogSink, one line each.
	public static class Debug
	{
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }

		static void Write(string prefix, object message)
		{
			Action<string> sink = EngineHost.LogSink;
			if (sink != null) sink(prefix + (message == null ? "Null" : message.ToString()));
		}
	}

	public class WWW
	{
		// Spaces become '+'.
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
