using System;
using System.IO;
using UnityEngine;

// Starts each test from a clean engine: no objects, no listeners, empty prefs in a file of its own, and a
// temp folder of its own (the web, the download cache), shared with no other test or test run.
public abstract class TestKit : IDisposable
{
	static readonly string systemTemp = Path.GetTempPath();
	protected readonly string folder = Path.Combine(systemTemp, Path.GetRandomFileName()) + "/";
	protected readonly string prefsPath;
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected TestKit()
	{
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("TMPDIR", folder);
		prefsPath = folder + "game.prefs";
		Reset();
		SignOut();
		Console.SetOut(log);
	}

	// The sign-in stand-ins keep their session across a restart, as a device does: each test starts signed out.
	static void SignOut()
	{
		typeof(FB).GetProperty("IsLoggedIn").SetValue(null, false);
		TwitterSNS.Instance().Logout();
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		EngineHost.Reset();
		MessengerInternal.eventTable.Clear();
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	// A restart of the game: the engine and the event table emptied, the prefs read again from the file.
	protected void Reset()
	{
		EngineHost.Reset();
		MessengerInternal.eventTable.Clear();
		EngineHost.PrefsPath = prefsPath;
		AudioManager.musicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.75f); // read at the game's start
		EngineHost.WebRoot = new Uri(folder).AbsoluteUri; // the web: files here, never the internet
		Program.Register();
	}

	protected void Load(string scene)
	{
		EngineHost.LoadScene(scene);
	}

	// What the game logged so far.
	protected string Log
	{
		get { return log.ToString(); }
	}
}
