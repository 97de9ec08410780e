// Stand-in for Unity's engine: saved settings, kept in a JSON file (PlayerPrefs.json, or the file
// that PLAYERPREFS_FILE names).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs;

		static string file { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "PlayerPrefs.json"; } }

		static Dictionary<string, object> all {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, object> ();
					// Every number in the file is read as an int, so there are no float settings,
					// unlike Unity's PlayerPrefs, which also keeps floats.
					if (File.Exists (file))
						foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (file)))
							prefs [pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32 () : pair.Value.GetString ();
				}
				return prefs;
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return all.TryGetValue (key, out object value) && value is int found ? found : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return all.TryGetValue (key, out object value) && value is string found ? found : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			all [key] = value;
		}

		public static void SetString (string key, string value)
		{
			all [key] = value;
		}

		public static void DeleteAll ()
		{
			all.Clear ();
		}

		public static void Save ()
		{
			File.WriteAllText (file, JsonSerializer.Serialize (all));
		}
	}
}
