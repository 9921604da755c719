// Stand-in for the game's localization package (Language, LanguageCode): real lookup in the language files.
// Files: Languages/<CODE>.txt next to the running assembly (AppContext.BaseDirectory), one per language
// (EN.txt, ES.txt, ...), UTF-8, one entry a line: KEY=text (split at the first '='; "\n" in the text is a
// line break; empty lines and lines starting with '#' are skipped). The chosen language is read from
// PlayerPrefs under "Language" (default EN) once a session (EngineHost.Reset starts the next one), kept for
// the session and saved there on a switch. A key with no text gives the key itself.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public enum LanguageCode { EN, ES, FR, PT, DE }

public static class Language {
	const string PrefsKey = "Language";
	static LanguageCode loaded;
	static LanguageCode? chosen;
	static Dictionary<string, string> texts;

	public static LanguageCode CurrentLanguage() {
		LanguageCode code;
		if (chosen == null)
			chosen = Enum.TryParse(PlayerPrefs.GetString(PrefsKey, "EN"), true, out code) && Enum.IsDefined(typeof(LanguageCode), code) ? code : LanguageCode.EN;
		return chosen.Value;
	}

	internal static void EndSession() { chosen = null; }

	// Switches by code name ("ES"); an unknown name leaves the language as it is.
	public static void SwitchLanguage(string code) {
		LanguageCode c;
		if (!Enum.TryParse(code, true, out c) || !Enum.IsDefined(typeof(LanguageCode), c)) return;
		chosen = c;
		PlayerPrefs.SetString(PrefsKey, c.ToString());
		PlayerPrefs.Save();
	}

	public static string Get(string key) {
		if (string.IsNullOrEmpty(key)) return key;
		LanguageCode code = CurrentLanguage();
		if (texts == null || loaded != code) { texts = Load(code); loaded = code; }
		string text;
		return texts.TryGetValue(key, out text) && text.Length > 0 ? text : key;
	}

	static Dictionary<string, string> Load(LanguageCode code) {
		Dictionary<string, string> d = new Dictionary<string, string>();
		string path = Path.Combine(AppContext.BaseDirectory, "Languages", code + ".txt");
		if (!File.Exists(path)) { Debug.Log("Language file not found: " + path); return d; }
		foreach (string raw in File.ReadAllLines(path)) {
			string line = raw.TrimEnd('\r');
			int eq = line.IndexOf('=');
			if (line.Length == 0 || line[0] == '#' || eq <= 0) continue;
			d[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
		}
		return d;
	}
}
