// Stand-in for the Flurry Analytics plugin's FlurryAnalytics: logs each event with its parameters, and
// a timed event's length when it ends.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class FlurryAnalytics
{
	static FlurryAnalytics instance;

	readonly Dictionary<string, float> timedStarts = new Dictionary<string, float>();

	public static FlurryAnalytics Instance()
	{
		if (instance == null)
			instance = new FlurryAnalytics();
		return instance;
	}

	public void LogEvent(string eventId, string[] parameters = null, bool timed = false)
	{
		Log(eventId, parameters == null ? "" : string.Join(", ", parameters), timed);
	}

	public void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed = false)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> pair in parameters)
			pairs.Add(pair.Key + ":" + pair.Value);
		Log(eventId, string.Join(", ", pairs), timed);
	}

	public void LogTimedEvent(string eventId)
	{
		Log(eventId, "", true);
	}

	public void EndTimedEvent(string eventId)
	{
		float start;
		if (timedStarts.TryGetValue(eventId, out start))
		{
			timedStarts.Remove(eventId);
			Debug.Log("Flurry: end " + eventId + " after " + (Time.realtimeSinceStartup - start).ToString("0.00", CultureInfo.InvariantCulture) + " s");
		}
		else
			Debug.Log("Flurry: end " + eventId);
	}

	/// <summary>
	/// Here events only go to the Unity console through Debug.Log, and timed lengths are measured
	/// locally; the real plugin sends events to Flurry.
	/// </summary>
	void Log(string eventId, string parameters, bool timed)
	{
		if (timed)
			timedStarts[eventId] = Time.realtimeSinceStartup;
		Debug.Log("Flurry: " + (timed ? "timed " : "") + eventId + (parameters.Length > 0 ? " {" + parameters + "}" : ""));
	}
}
