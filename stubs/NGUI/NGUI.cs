// Plain stand-in for the NGUI widget kit's widgets, not the real kit: widgets only hold what they would show
// (text, sprite name, size, colour); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;
	[SerializeField] protected Color mColor = Color.white;

	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
	}

	/// <summary>Keeps the size: there is no atlas to take a pixel size from.</summary>
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UI2DSprite : UIWidget
{
	[SerializeField] Sprite mSprite;
	[SerializeField] Material mMat;

	public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }
	public Material material { get { return mMat; } set { mMat = value; } }
}

public class UIButton : MonoBehaviour
{
	[SerializeField] bool mIsEnabled = true;

	/// <summary>A disabled button takes no clicks (the host does not send them).</summary>
	public bool isEnabled { get { return mIsEnabled; } set { mIsEnabled = value; } }
}

/// <summary>Lays its children out in rows of maxPerLine (0 = one row) cells.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public bool hideInactive = true;

	void Start() { Reposition(); }

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (hideInactive && !child.gameObject.activeSelf) continue;
			int column = maxPerLine > 0 ? i % maxPerLine : i;
			int row = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, 0f);
			i++;
		}
	}
}

/// <summary>Sets the UILabel beside it to Localization.Get(key) at Start, on OnLocalize and when enabled again.</summary>
public class UILocalize : MonoBehaviour
{
	public string key;
	bool _started;

	void Start()
	{
		_started = true;
		UILabel label = GetComponent<UILabel>();
		if (string.IsNullOrEmpty(key) && label != null) key = label.text;
		OnLocalize();
	}

	void OnEnable()
	{
		if (_started) OnLocalize();
	}

	void OnLocalize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
	}
}

public static class NGUITools
{
	/// <summary>A clone of the prefab as the parent's child, named as the prefab, at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab, parent == null ? null : parent.transform);
		go.name = prefab.name;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}
}
