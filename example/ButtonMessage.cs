// Example host: what a button's NGUI message wiring does in the editor's scene: a click on this
// object sends functionName to target; as NGUI's, it takes no click while its collider is off.
using UnityEngine;

public class ButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick() {
		if (collider != null && !collider.enabled)
			return;
		target.SendMessage(functionName);
	}
}
