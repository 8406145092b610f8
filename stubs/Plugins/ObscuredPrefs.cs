// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs: typed prefs kept obscured (XOR + base64) with a
// per-value integrity hash, in one file under Application.persistentDataPath written on Save().
// A value whose stored text was edited reads back as its default, as the plug-in does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		const string FileName = "ObscuredPrefs.txt";
		static readonly byte[] Secret = Encoding.UTF8.GetBytes("stand-in obscured prefs");

		// obscured key -> "obscured value:hash", as in the file (one "key\tvalue:hash" a line)
		static Dictionary<string, string> entries;
		static string loadedFrom;

		static ObscuredPrefs()
		{
			// The app ends: Unity writes the prefs to disk then, as it does on quit.
			EngineHost.ResetHooks += () => { if (entries != null) Save(); entries = null; loadedFrom = null; };
		}

		public static void SetInt(string key, int value) { Set(key, 'i', BitConverter.GetBytes(value)); }
		public static int GetInt(string key, int defaultValue)
		{
			byte[] d = Get(key, 'i');
			return d != null && d.Length == 4 ? BitConverter.ToInt32(d, 0) : defaultValue;
		}

		public static void SetFloat(string key, float value) { Set(key, 'f', BitConverter.GetBytes(value)); }
		public static float GetFloat(string key, float defaultValue)
		{
			byte[] d = Get(key, 'f');
			return d != null && d.Length == 4 ? BitConverter.ToSingle(d, 0) : defaultValue;
		}

		public static void SetBool(string key, bool value) { Set(key, 'b', BitConverter.GetBytes(value)); }
		public static bool GetBool(string key, bool defaultValue)
		{
			byte[] d = Get(key, 'b');
			return d != null && d.Length == 1 ? d[0] != 0 : defaultValue;
		}

		public static void SetString(string key, string value) { Set(key, 's', Encoding.UTF8.GetBytes(value ?? "")); }
		public static string GetString(string key, string defaultValue)
		{
			byte[] d = Get(key, 's');
			return d != null ? Encoding.UTF8.GetString(d) : defaultValue;
		}

		public static void SetVector3(string key, Vector3 value)
		{
			byte[] d = new byte[12];
			BitConverter.TryWriteBytes(new Span<byte>(d, 0, 4), value.x);
			BitConverter.TryWriteBytes(new Span<byte>(d, 4, 4), value.y);
			BitConverter.TryWriteBytes(new Span<byte>(d, 8, 4), value.z);
			Set(key, 'v', d);
		}
		public static Vector3 GetVector3(string key, Vector3 defaultValue)
		{
			byte[] d = Get(key, 'v');
			if (d == null || d.Length != 12) return defaultValue;
			return new Vector3(BitConverter.ToSingle(d, 0), BitConverter.ToSingle(d, 4), BitConverter.ToSingle(d, 8));
		}

		public static void SetByteArray(string key, byte[] value) { Set(key, 'a', value ?? new byte[0]); }
		// Missing or altered: defaultLength bytes of defaultValue.
		public static byte[] GetByteArray(string key, byte defaultValue = 0, int defaultLength = 0)
		{
			byte[] d = Get(key, 'a');
			if (d != null) return d;
			d = new byte[defaultLength];
			Array.Fill(d, defaultValue);
			return d;
		}

		public static void Save()
		{
			Dictionary<string, string> all = Entries;
			// With an empty persistentDataPath nothing is written and values live only in memory,
			// unlike the plug-in, which saves them through PlayerPrefs.
			if (loadedFrom == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> e in all) lines.Add(e.Key + "\t" + e.Value);
			Directory.CreateDirectory(loadedFrom);
			File.WriteAllLines(Path.Combine(loadedFrom, FileName), lines);
		}

		// Loaded lazily, and again when persistentDataPath changes (unsaved values are then dropped).
		static Dictionary<string, string> Entries
		{
			get
			{
				string dir = Application.persistentDataPath;
				if (string.IsNullOrEmpty(dir)) dir = null;
				if (entries != null && loadedFrom == dir) return entries;
				entries = new Dictionary<string, string>();
				loadedFrom = dir;
				string file = dir == null ? null : Path.Combine(dir, FileName);
				if (file != null && File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) entries[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return entries;
			}
		}

		static void Set(string key, char type, byte[] data)
		{
			byte[] plain = new byte[data.Length + 1];
			plain[0] = (byte)type;
			data.CopyTo(plain, 1);
			Entries[ObscureKey(key)] = Convert.ToBase64String(Xor(plain, key)) + ":" + Hash(key, plain);
		}

		// The stored data, or null when missing, of another type, or failing its integrity hash.
		static byte[] Get(string key, char type)
		{
			string entry;
			if (!Entries.TryGetValue(ObscureKey(key), out entry)) return null;
			int colon = entry.IndexOf(':');
			if (colon < 0) return null;
			byte[] plain;
			try { plain = Xor(Convert.FromBase64String(entry.Substring(0, colon)), key); }
			catch (FormatException) { return null; }
			if (plain.Length == 0 || plain[0] != (byte)type || entry.Substring(colon + 1) != Hash(key, plain)) return null;
			return plain.AsSpan(1).ToArray();
		}

		static string ObscureKey(string key)
		{
			return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(key), ""));
		}

		static byte[] Xor(byte[] data, string key)
		{
			byte[] k = Encoding.UTF8.GetBytes(key);
			byte[] r = new byte[data.Length];
			for (int i = 0; i < data.Length; ++i)
				r[i] = (byte)(data[i] ^ Secret[i % Secret.Length] ^ (k.Length > 0 ? k[i % k.Length] : 0));
			return r;
		}

		static string Hash(string key, byte[] plain)
		{
			byte[] k = Encoding.UTF8.GetBytes(key);
			byte[] all = new byte[k.Length + plain.Length + Secret.Length];
			k.CopyTo(all, 0);
			plain.CopyTo(all, k.Length);
			Secret.CopyTo(all, k.Length + plain.Length);
			return Convert.ToHexString(SHA256.HashData(all), 0, 8);
		}
	}
}
