// Stand-in for the Unity engine: PlayerPrefs, kept in memory or in a file the start opens.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private static string filePath;

		/// <summary>
		/// Stand-in extra: loads the file if present and from then on writes every change to it.
		/// One key a line: type (int, float or string), key and value, tab separated and escaped.
		/// </summary>
		public static void Open(string path)
		{
			filePath = path;
			values.Clear();
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					string[] parts = line.Split('\t');
					if (parts.Length == 3)
					{
						string key = Unescape(parts[1]), value = Unescape(parts[2]);
						switch (parts[0])
						{
							case "int":
								values[key] = int.Parse(value, CultureInfo.InvariantCulture);
								break;
							case "float":
								values[key] = float.Parse(value, CultureInfo.InvariantCulture);
								break;
							default:
								values[key] = value;
								break;
						}
					}
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object value) && value is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object value) && value is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object value) && value is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteKey(string key)
		{
			if (values.Remove(key))
			{
				Save();
			}
		}

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		public static void Save()
		{
			// Without Open, nothing persists beyond the process; Unity writes PlayerPrefs to the
			// platform's own store.
			if (filePath == null)
			{
				return;
			}
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(filePath, text.ToString());
		}

		private static void Set(string key, object value)
		{
			values[key] = value;
			Save();
		}

		private static string Escape(string text) { return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		private static string Unescape(string text)
		{
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\\' && i + 1 < text.Length)
				{
					i++;
					result.Append(text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i]);
				}
				else
				{
					result.Append(text[i]);
				}
			}
			return result.ToString();
		}
	}
}
