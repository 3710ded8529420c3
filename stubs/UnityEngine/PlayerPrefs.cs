// Stand-in for the game engine's PlayerPrefs: ints, floats and strings by key, kept in the file
// the start names (--prefs FILE), one "TYPE KEY VALUE" line each (TYPE int, float or string).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split(new char[] { ' ' }, 3);
				if (parts.Length < 3)
				{
					continue;
				}
				switch (parts[0])
				{
				case "int":
					values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
					break;
				case "float":
					values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
					break;
				case "string":
					values[parts[1]] = parts[2];
					break;
				}
			}
		}

		public static void Save()
		{
			if (file == null)
			{
				return;
			}
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string type = pair.Value is int ? "int" : (pair.Value is float ? "float" : "string");
				string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : pair.Value.ToString();
				lines.Add(type + " " + pair.Key + " " + value);
			}
			File.WriteAllLines(file, lines.ToArray());
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Get(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Get(key, defaultValue);
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, defaultValue);
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}
	}
}
