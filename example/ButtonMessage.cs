// Example host: what a button's NGUI message wiring does in the editor's scene: a click on this
// object sends functionName to target.
using UnityEngine;

public class ButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick() {
		target.SendMessage(functionName);
	}
}
