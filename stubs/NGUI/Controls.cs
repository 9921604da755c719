// Stand-in for NGUI's controls (UIProgressBar, UISlider, UIToggle, UIButton, UIInput): their state, no drawing.
using UnityEngine;

public class UIProgressBar : MonoBehaviour {
	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar {
	// The receiver and method told the new value when the thumb moves (as a slider wired in the editor).
	public GameObject eventReceiver;
	public string functionName;

	// A tap (the host sends OnClick) moves the thumb down NGUI's key step of an eighth, from empty back to full.
	void OnClick() {
		if (!enabled) return;
		value = value <= 0f ? 1f : value - 0.125f;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIToggle : MonoBehaviour {
	// The receiver and method told the new state on a click (as a toggle wired in the editor).
	public GameObject eventReceiver;
	public string functionName;
	public bool value;

	// A tap (the host sends OnClick) flips the toggle.
	void OnClick() {
		if (!enabled) return;
		value = !value;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButton : MonoBehaviour {
}

public class UIInput : MonoBehaviour {
	public UILabel label;
	public string defaultText = string.Empty;
	string mValue = string.Empty;

	// The typed text; setting it shows it on the label.
	public string value { get { return mValue; } set { mValue = value ?? string.Empty; if (label != null) label.text = mValue; } }
}
