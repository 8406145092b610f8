// The host's console program: builds the scene, then reads one command a line from standard input and
// prints what the screen would show (labels whose text changed) and every log line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".poser");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data")
				data = args[i + 1];
		}

		Print(Runner.Start(data));
		string line;
		while (!Runner.Done && (line = Console.ReadLine()) != null)
			Print(Runner.Execute(line));
		// The app ends (prefs not yet written reach the disk, as Unity writes them on quit).
		EngineHost.Reset();
	}

	static void Print(List<string> lines)
	{
		foreach (string line in lines)
			Console.WriteLine(line);
	}
}

/// <summary>
/// Unity's part: starts the scene and carries out one command at a time. The tests use it too.
/// </summary>
public static class Runner
{
	static readonly List<string> output = new List<string>();
	static readonly Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>(ReferenceEqualityComparer.Instance);
	static readonly Touch[] noTouch = new Touch[0];
	static bool quit;

	public static bool Done { get { return quit || EngineHost.QuitRequested; } }

	/// <summary>
	/// A fresh engine, the data folder, a portrait phone screen, the scene, then a few frames (Awake, Start).
	/// </summary>
	public static List<string> Start(string dataFolder)
	{
		EngineHost.Reset();
		EngineHost.LogSink = output.Add;
		output.Clear();
		shown.Clear();
		quit = false;
		Application.persistentDataPath = dataFolder;
		Screen.SetResolution(1080, 1920, false);
		Scene.Build();
		Frames(5);
		return Flush();
	}

	/// <summary>
	/// Carries out one command line and returns the lines it printed.
	/// </summary>
	public static List<string> Execute(string commandLine)
	{
		string[] a = commandLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			if (a.Length > 0)
				Run(a);
		}
		catch (Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			output.Add("error: " + e.Message);
			EngineHost.SetInput(noTouch, false);
		}
		return Flush();
	}

	static void Run(string[] a)
	{
		switch (a[0])
		{
		case "tap":
			Vector2 p = a.Length == 2 ? ScreenPoint(Find(a[1])) : new Vector2(F(a[1]), F(a[2]));
			Touches(TouchPhase.Began, p);
			Touches(TouchPhase.Ended, p);
			Release(false);
			break;
		case "drag":
			Drag(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[3]), F(a[4])), a.Length > 5 ? int.Parse(a[5]) : 1);
			break;
		case "slide":
			UISlider slider = Find(a[1]).GetComponent<UISlider>();
			if (slider == null)
				throw new Exception(a[1] + " has no UISlider");
			slider.value = F(a[2]);
			Frames(Steps(F(a[3])));
			Release(true);
			break;
		case "wait":
			Frames(Steps(F(a[1])));
			break;
		case "screen":
			Screen.SetResolution(int.Parse(a[1]), int.Parse(a[2]), false);
			Frames(1);
			break;
		case "pause":
			EngineHost.Pause(true);
			EngineHost.Pause(false);
			Frames(1);
			break;
		case "quit":
			quit = true;
			break;
		default:
			if (a.Length < 2)
				throw new Exception("usage: <object>[#n] <method> [int]");
			GameObject go = Find(a[0]);
			if (!HasMethod(go, a[1]))
				throw new Exception(a[0] + " has no method " + a[1]);
			go.SendMessage(a[1], a.Length > 2 ? (object)int.Parse(a[2]) : null);
			Frames(1);
			break;
		}
	}

	// One or two fingers: Began, ten Moved frames along the line, Ended (the second finger 100 pixels to the right).
	static void Drag(Vector2 from, Vector2 to, int fingers)
	{
		Vector2 offset = new Vector2(100, 0);
		for (int i = 0; i <= 11; i++)
		{
			Vector2 p = from + (to - from) * (Math.Min(i, 10) / 10f);
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == 11 ? TouchPhase.Ended : TouchPhase.Moved;
			if (fingers > 1)
				Touches(phase, p, p + offset);
			else
				Touches(phase, p);
		}
		Release(false);
	}

	static void Touches(TouchPhase phase, params Vector2[] points)
	{
		Touch[] touches = new Touch[points.Length];
		for (int i = 0; i < points.Length; i++)
			touches[i] = new Touch { position = points[i], phase = phase, fingerId = i };
		EngineHost.SetInput(touches, false);
		EngineHost.Frame();
	}

	// Lets go: one frame that reports the mouse button going up if asked, then no input at all.
	static void Release(bool mouseUp)
	{
		EngineHost.SetInput(noTouch, mouseUp);
		EngineHost.Frame();
		EngineHost.SetInput(noTouch, false);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			EngineHost.Frame();
	}

	static int Steps(float seconds)
	{
		return Math.Max(1, (int)Math.Round(seconds / EngineHost.DeltaTime));
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// "name" or "name#n": the n-th active object of that name (1-based).
	static GameObject Find(string spec)
	{
		int hash = spec.LastIndexOf('#');
		string name = hash < 0 ? spec : spec.Substring(0, hash);
		int n = hash < 0 ? 1 : int.Parse(spec.Substring(hash + 1));
		foreach (GameObject go in EngineHost.AllObjects())
		{
			if (go.activeInHierarchy && go.name == name && --n == 0)
				return go;
		}
		throw new Exception("no active object " + spec);
	}

	static bool HasMethod(GameObject go, string method)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
		{
			for (Type t = m.GetType(); t != null; t = t.BaseType)
			{
				foreach (MethodInfo info in t.GetMethods(flags))
				{
					if (info.Name == method)
						return true;
				}
			}
		}
		return false;
	}

	// A UI widget: its screen rectangle centre; a 3D object: where its collider centre (or position) projects through Camera.main.
	static Vector2 ScreenPoint(GameObject go)
	{
		Vector3 p = go.transform.position;
		if (go.GetComponent<UIWidget>() != null)
			return new Vector2(Screen.width / 2f + p.x, Screen.height / 2f + p.y);

		Collider collider = go.GetComponent<Collider>();
		if (collider != null)
			p = collider.bounds.center;
		Camera cam = Camera.main;
		Vector3 d = p - cam.transform.position;
		float half = (float)Math.Tan(cam.fieldOfView * Math.PI / 360.0) * Vector3.Dot(d, cam.transform.forward);
		float aspect = (float)Screen.width / Screen.height;
		return new Vector2(Screen.width / 2f * (1f + Vector3.Dot(d, cam.transform.right) / (half * aspect)), Screen.height / 2f * (1f + Vector3.Dot(d, cam.transform.up) / half));
	}

	// Every active label whose text differs from what was last printed for it, then clears the collected lines.
	static List<string> Flush()
	{
		foreach (GameObject go in EngineHost.AllObjects())
		{
			if (!go.activeInHierarchy)
				continue;
			foreach (UILabel label in go.GetComponents<UILabel>())
			{
				string old;
				shown.TryGetValue(label, out old);
				if (label.text != (old ?? ""))
				{
					shown[label] = label.text;
					output.Add(go.name + ": " + label.text.Replace("\n", "\\n"));
				}
			}
		}
		List<string> lines = new List<string>(output);
		output.Clear();
		return lines;
	}
}
