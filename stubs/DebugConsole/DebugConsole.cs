// Stand-in for the DebugConsole script: its visibility flag, and each line printed to the log.
using UnityEngine;

public static class DebugConsole
{
	public static bool isVisible;

	public static void Log(string message)
	{
		Debug.Log("DebugConsole: " + message);
	}
}
