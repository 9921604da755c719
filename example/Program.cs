// Example host: starts the game at a scene ("Main Menu" when none is given) and plays the engine's
// and the player's part from commands on standard input, one a line, until EOF or `quit`:
// run SECONDS | key KEYCODE | hold KEYCODE SECONDS | touch ID X Y down|move|up | click OBJECT [METHOD]
// | gui TEXT | page MESSAGE | load SCENE | show | prefs | quit. Input commands then play one frame.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	// Every scene the game loads by name: a scene is one line here.
	static readonly (string name, Action build)[] scenes = {
		("Main Menu", MainMenu.Build),
		("StoryScene", Story.Build),
		("Loader", LoaderScene.Build),
		("Twitter Test", Twitter.Build),
		("Scripts Test", Scripts.Build),
	};

	// Every prefab the game loads with Resources.Load: one line each ("Prefabs/...", builder).
	static readonly (string path, Func<GameObject> build)[] prefabs = {
		("Prefabs/Player/Hero", Prefabs.Hero),
		("Prefabs/GUI/HealthBar", Prefabs.HealthBar),
	};

	// Registers every scene and prefab with the engine (the tests call this too).
	public static void Register() {
		foreach (var s in scenes)
			EngineHost.RegisterScene(s.name, s.build);
		for (int i = 0; i <= 14; i++)
			EngineHost.RegisterScene("Game " + i.ToString("D2"), Level.Build);
		foreach (var p in prefabs)
			EngineHost.RegisterPrefab(p.path, p.build);
	}

	static void Main(string[] args) {
		Register();
		EngineHost.LoadScene(args.Length > 0 ? string.Join(" ", args) : "Main Menu");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			string[] cmd = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			try {
				if (cmd.Length > 0)
					Command(cmd[0], cmd.Length > 1 ? cmd[1] : "");
			} catch (Exception e) {
				Console.WriteLine("error: " + line.Trim() + ": " + (e is IndexOutOfRangeException ? "missing argument" : e.Message));
			}
		}
		Application.Quit();
	}

	static void Command(string cmd, string arg) {
		string[] a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (cmd) {
		case "run": EngineHost.Run(Num(a[0])); return;
		case "key": EngineHost.PressKey(Key(a[0])); break;
		case "hold": EngineHost.HoldKey(Key(a[0]), Num(a[1])); EngineHost.Run(Num(a[1])); return;
		case "touch":
			TouchPhase phase = a[3] == "down" ? TouchPhase.Began : a[3] == "move" ? TouchPhase.Moved : a[3] == "up" ? TouchPhase.Ended
				: throw new ArgumentException("the phase is down, move or up");
			EngineHost.Touch(int.Parse(a[0]), Num(a[1]), Num(a[2]), phase);
			break;
		case "click": Click(arg); break;
		case "gui": EngineHost.ClickGUI(arg); break;
		case "page": Page(arg); break;
		case "load": EngineHost.LoadScene(arg); return;
		case "show": Show(); return;
		case "prefs": Prefs(); return;
		default: throw new ArgumentException("unknown command");
		}
		EngineHost.Step(1f / 30f);
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

	// "click NAME" sends OnClick to the active object NAME; "click NAME METHOD" sends METHOD instead.
	static void Click(string arg) {
		string name = arg, method = "OnClick";
		int sp = arg.LastIndexOf(' ');
		if (GameObject.Find(arg) == null && sp > 0) {
			name = arg.Substring(0, sp);
			method = arg.Substring(sp + 1);
		}
		GameObject go = GameObject.Find(name);
		if (go == null)
			throw new ArgumentException("no active object named " + name);
		go.SendMessage(method);
	}

	static void Page(string message) {
		UniWebView view = UnityEngine.Object.FindObjectOfType<UniWebView>();
		if (view == null)
			throw new ArgumentException("no active web view");
		view.DeliverMessage(message);
	}

	static void Show() {
		foreach (GUIPanelBase p in UnityEngine.Object.FindObjectsOfType<GUIPanelBase>())
			Console.WriteLine("panel " + p.name);
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>())
			Console.WriteLine("label " + l.name + ": " + l.text);
		foreach (UIProgressBar b in UnityEngine.Object.FindObjectsOfType<UIProgressBar>())
			Console.WriteLine("bar " + b.name + ": " + b.value.ToString("0.00", CultureInfo.InvariantCulture) + " " + b.foregroundWidget?.color);
		foreach (PowerUpHUD p in UnityEngine.Object.FindObjectsOfType<PowerUpHUD>())
			Console.WriteLine("power-up " + p.name + ": " + p.foreground.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (OffScreenIndicator i in UnityEngine.Object.FindObjectsOfType<OffScreenIndicator>())
			Console.WriteLine("arrow " + i.name + ": " + i.GetComponent<UISprite>().color + " at " + i.transform.localPosition);
		AudioSource music = Camera.main != null ? Camera.main.audio : null;
		if (music != null && music.isPlaying)
			Console.WriteLine("music " + music.clip.name + ": " + music.volume.ToString("0.00", CultureInfo.InvariantCulture));
	}

	static void Prefs() {
		foreach (var kv in PlayerPrefs.HostEntries())
			Console.WriteLine(kv.Key + "=" + kv.Value);
	}
}
