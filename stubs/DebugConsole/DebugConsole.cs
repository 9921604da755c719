// Stand-in for the DebugConsole script: keeps every line and prints it to the log.
using System.Collections.Generic;
using UnityEngine;

public static class DebugConsole
{
	public static bool isVisible;
	public static readonly List<string> lines = new List<string>();

	public static void Log(string message)
	{
		lines.Add(message);
		Debug.Log("DebugConsole: " + message);
	}
}
