// Stand-in for NGUI's layout parts (UIPanel, UIGrid, UICenterOnChild, UIRoot, NGUITools): plain hierarchy work, no drawing.
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;
	Transform mTrans;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
}

public class UIGrid : MonoBehaviour {
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update() { if (repositionNow) Reposition(); }

	// Lays the active children out in rows of maxPerLine cells (one row when 0), in hierarchy order, around the pivot.
	public void Reposition() {
		repositionNow = false;
		int count = 0;
		foreach (Transform child in transform) if (child.gameObject.activeSelf) count++;
		if (count == 0) return;
		int cols = maxPerLine > 0 ? Mathf.Min(count, maxPerLine) : count;
		int rows = (count + cols - 1) / cols;
		float px = (int)pivot % 3 * 0.5f, py = (int)pivot / 3 * 0.5f;
		int i = 0;
		foreach (Transform child in transform) {
			if (!child.gameObject.activeSelf) continue;
			float x = (i % cols - px * (cols - 1)) * cellWidth;
			float y = (py * (rows - 1) - i / cols) * cellHeight;
			child.localPosition = new Vector3(x, y, child.localPosition.z);
			i++;
		}
	}
}

public class UICenterOnChild : MonoBehaviour {
	public delegate void OnCenterCallback(GameObject centeredObject);
	public OnCenterCallback onCenter;
	public GameObject centeredObject;
}

public class UIRoot : MonoBehaviour {
	public int manualHeight = 720;

	// Fixed-size scaling: the UI is manualHeight units tall whatever the screen.
	public int activeHeight { get { return manualHeight; } }

	// Sends the message to every object under each active UIRoot.
	public static void Broadcast(string funcName) {
		foreach (UIRoot root in Object.FindObjectsOfType(typeof(UIRoot)))
			root.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools {
	// A copy of the prefab under parent, at its origin, unit scale, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}
