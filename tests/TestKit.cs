using System;
using System.IO;
using UnityEngine;

// Starts each test from a clean engine: no objects, no listeners, empty prefs in a file of its own.
public abstract class TestKit : IDisposable
{
	protected readonly string prefsPath = Path.GetTempFileName();
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected TestKit()
	{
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
		File.Delete(prefsPath);
	}

	// A restart of the game: the engine and the event table emptied, the prefs read again from the file.
	protected void Reset()
	{
		EngineHost.Reset();
		MessengerInternal.eventTable.Clear();
		EngineHost.PrefsPath = prefsPath;
		EngineHost.WebRoot = new Uri(Path.GetTempPath()).AbsoluteUri; // the web: files here, never the internet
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
