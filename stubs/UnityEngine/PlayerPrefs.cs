// STAND-IN for the Unity engine, which can't run here: PlayerPrefs, kept in the file
// PlayerPrefs.json in the current folder so that a later run sees what an earlier one saved.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.json";
		static readonly Dictionary<string, string> keys = File.Exists (file) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (file)) : new Dictionary<string, string> ();

		// A missing key reads 0.
		public static int GetInt (string key)
		{
			int value;
			int.TryParse (GetString (key), out value);
			return value;
		}

		public static void SetInt (string key, int value)
		{
			SetString (key, value.ToString ());
		}

		// A missing key reads "".
		public static string GetString (string key)
		{
			string value;
			return keys.TryGetValue (key, out value) ? value : "";
		}

		public static void SetString (string key, string value)
		{
			keys[key] = value;
			Write ();
		}

		public static bool HasKey (string key)
		{
			return keys.ContainsKey (key);
		}

		public static void DeleteAll ()
		{
			keys.Clear ();
			Write ();
		}

		static void Write ()
		{
			File.WriteAllText (file, JsonSerializer.Serialize (keys));
		}
	}
}
