using UnityEngine;

/// <summary>
/// Debug console object.
/// attach this script to any gameObject to enable visual output of Debug.Log info.
/// </summary>
public class DebugConsoleObject : MonoBehaviour {		
	// Start this instance.
	private void Start() {
		// Static flag shared by every instance; this script never clears it.
		DebugConsole.isVisible = true;
	}	
	
	// Update this instance.
	private void Update() {
	}
}
