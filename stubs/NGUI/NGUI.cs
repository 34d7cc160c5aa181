// Stand-in for NGUI (Unity plug-in): widgets keep their texts, sprites, colours and states; no rendering. NGUI's UIButton is the shared UIButton in stubs/EZGUI/EZGUI.cs.
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth, width = 100, height = 100;
}

public class UILabel : UIWidget
{
	public string text = "";

	public string GetWordAtCharacterIndex(int i)
	{
		if (text == null || i < 0 || i >= text.Length) return null;
		int start = text.LastIndexOfAny(new[] { ' ', '\n' }, i) + 1, end = text.IndexOfAny(new[] { ' ', '\n', ',', '.' }, i);
		if (end == -1) end = text.Length;
		return end > start ? Regex.Replace(text.Substring(start, end - start), @"\[([0-9a-fA-F]{6}|-|/?[bisu])\]", "") : null;
	}
}

public class UISprite : UIWidget { public string spriteName; }

public class UITexture : UIWidget { public Texture mainTexture; }

public class UIScrollView : MonoBehaviour { }

public class UIDragObject : MonoBehaviour { public Vector3 dragMovement = Vector3.one; }

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
}

public class UIProgressBar : MonoBehaviour
{
	float v;
	public float value { get { return v; } set { v = Mathf.Clamp01(value); } }
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	void Update() { if (repositionNow) Reposition(); }

	/// <summary>
	/// Lays active children in one row spaced by cellWidth, while NGUI's grid can also wrap lines,
	/// use a cell height and sort.
	/// </summary>
	public void Reposition()
	{
		repositionNow = false;
		int i = 0;
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf) t.localPosition = new Vector3(cellWidth * i++, 0, t.localPosition.z);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l ? l : go.AddComponent<UIEventListener>();
	}
}

public class TweenColor : MonoBehaviour
{
	public Color to;

	/// <summary>
	/// The colour is set at once and the duration is ignored, where NGUI fades the widget's colour
	/// over the duration.
	/// </summary>
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor t = go.GetComponent<TweenColor>();
		if (!t) t = go.AddComponent<TweenColor>();
		t.to = color;
		UIWidget w = go.GetComponent<UIWidget>();
		if (w) w.color = color;
		return t;
	}
}

public static class Localization { public static string language; }

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (!go) return;
		if (state) Activate(go.transform); else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		foreach (Transform c in t) if (c.gameObject.activeSelf) return;
		foreach (Transform c in t) Activate(c);
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}
