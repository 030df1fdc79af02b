// Stand-in for the Unity engine's UnityEngine.PlayerPrefs: typed key/value pairs kept in the file
// PlayerPrefs.json under Application.persistentDataPath. Loaded when first used (again after the
// data folder changes); written by Save() and at the end of every frame in which a value changed.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// key -> [kind ("int", "float" or "string"), value in invariant text]
		static Dictionary<string, string[]> s_Values;
		static string s_LoadedFrom;
		static bool s_Changed;

		static string FilePath { get { return Path.Combine(Application.DataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string[]> Values
		{
			get
			{
				string path = FilePath;
				if (s_Values == null || s_LoadedFrom != path)
				{
					FlushIfChanged();
					s_Values = File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path))
						: new Dictionary<string, string[]>();
					s_LoadedFrom = path;
					s_Changed = false;
				}
				return s_Values;
			}
		}

		static void Set(string key, string kind, string value)
		{
			Values[key] = new string[] { kind, value };
			s_Changed = true;
		}

		static string Get(string key, string kind)
		{
			string[] v;
			return Values.TryGetValue(key, out v) && v[0] == kind ? v[1] : null;
		}

		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, "int");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get(key, "float");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v = Get(key, "string");
			return v == null ? defaultValue : v;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) s_Changed = true;
		}

		public static void DeleteAll()
		{
			Values.Clear();
			s_Changed = true;
		}

		public static void Save()
		{
			if (s_Values == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(s_LoadedFrom));
			File.WriteAllText(s_LoadedFrom, JsonSerializer.Serialize(s_Values));
			s_Changed = false;
		}

		internal static void FlushIfChanged()
		{
			if (s_Changed) Save();
		}

		// Forgets the values in memory (written first if changed); the next use reads the file.
		internal static void Unload()
		{
			FlushIfChanged();
			s_Values = null;
		}
	}
}
