// Stand-in for Unity's PlayerPrefs (UnityEngine): real storage in one text file (EngineHost.PrefsPath), one
// `Key=Value` a line, read when first used and written on Save and at Application.Quit.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public sealed class PlayerPrefs {
		static readonly Dictionary<string, string> data = new Dictionary<string, string>();
		static bool loaded;
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		static Dictionary<string, string> Data {
			get {
				if (loaded) return data;
				loaded = true;
				data.Clear();
				string path = EngineHost.PrefsPath;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path)) {
						int i = line.IndexOf('=');
						if (i > 0) data[line.Substring(0, i)] = line.Substring(i + 1);
					}
				return data;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) {
			string s; int v;
			return Data.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, inv, out v) ? v : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) {
			string s; float v;
			return Data.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, inv, out v) ? v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string s; return Data.TryGetValue(key, out s) ? s : defaultValue; }
		public static void SetInt(string key, int value) { Data[key] = value.ToString(inv); }
		public static void SetFloat(string key, float value) { Data[key] = value.ToString("R", inv); }
		public static void SetString(string key, string value) { Data[key] = value ?? ""; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.Remove(key); }
		public static void DeleteAll() { Data.Clear(); }

		public static void Save() {
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in Data) sb.Append(kv.Key).Append('=').Append(kv.Value).Append('\n');
			try {
				string path = Path.GetFullPath(EngineHost.PrefsPath);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, sb.ToString());
			} catch (IOException e) {
				Debug.LogError("PlayerPrefs.Save: " + e.Message);
			}
		}

		// Host hook, not Unity's API: a copy of every key and value (the example host's `prefs` command).
		public static Dictionary<string, string> HostEntries() { return new Dictionary<string, string>(Data); }

		// The next use reads the file again (a new PrefsPath); ClearMemory empties without reading.
		internal static void Unload() { loaded = false; }
		internal static void ClearMemory() { data.Clear(); loaded = true; }
	}
}
