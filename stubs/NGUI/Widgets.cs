// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture): the fields the game sets and reads, no drawing.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	Transform mTrans;

	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

public class UISprite : UIWidget {
	public string spriteName;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}
