// Stand-in for EZ GUI (Unity plug-in): controls keep texts, data and states; a tap is delivered by Click(); scroll lists hold real items; panels show/hide. Also NGUI's UIButton (one class for both plug-ins).
using System.Collections.Generic;
using UnityEngine;

public interface IEZDragDrop
{
	object Data { get; set; }
	bool DropHandled { get; set; }
}

public interface IUIObject : IEZDragDrop
{
	Transform transform { get; }
	GameObject gameObject { get; }
	string name { get; set; }
	UIListItemContainer Container { get; }
}

public interface IUIListObject : IUIObject { string Text { get; set; } }

public interface IKeyFocusable
{
	string Content { get; }
	void Commit();
}

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP }
	public INPUT_EVENT evt;
	public IUIObject targetObj;
}

public enum EZDragDropEvent { Begin, Update, Dropped, Cancelled, CancelDone }

public struct EZDragDropParams
{
	public EZDragDropEvent evt;
	public IUIObject dragObj;
}

public class EZScreenPlacement : MonoBehaviour { }

public class EZTransition { }

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public string Text { get { return text; } set { text = value; } }
	public void SetColor(Color c) { color = c; }
}

public class SpriteRoot : MonoBehaviour
{
	public float width, height;
	public Texture2D texture;
	public Rect uvRect;
	public void SetSize(float w, float h) { width = w; height = h; }
	public void SetTexture(Texture2D t) { texture = t; }
	public void SetUVs(Rect uv) { uvRect = uv; }
}

public class SimpleSprite : SpriteRoot { }

public class PackedSprite : SpriteRoot
{
	public int animIndex, frame;
	public bool reversed;
	/// <summary>
	/// This stub only records the animation, start frame and direction and plays nothing, unlike EZ
	/// GUI's PackedSprite, which animates the sprite's frames.
	/// </summary>
	public void PlayAnim(int index, int startFrame) { animIndex = index; frame = startFrame; reversed = false; }
	public void PlayAnimInReverse(int index, int startFrame) { PlayAnim(index, startFrame); reversed = true; }
}

public abstract class AutoSpriteControlBase : SpriteRoot, IUIListObject
{
	public object data;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public bool controlIsEnabled = true;
	string ownText = "";

	public object Data { get { return data; } set { data = value; } }
	public bool DropHandled { get; set; }
	public UIListItemContainer Container { get { return Up<UIListItemContainer>(transform); } }

	public virtual string Text
	{
		get { SpriteText s = GetComponentInChildren<SpriteText>(); UILabel l = GetComponentInChildren<UILabel>(); return s ? s.Text : l ? l.text : ownText; }
		set { SpriteText s = GetComponentInChildren<SpriteText>(); UILabel l = GetComponentInChildren<UILabel>(); if (s) s.Text = value; else if (l) l.text = value; ownText = value; }
	}

	internal static T Up<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent) { T c = t.GetComponent<T>(); if (c) return c; }
		return null;
	}

	// A tap as EZ GUI delivers it: the list learns the clicked control, then the control's and the list's methods run.
	public virtual void Click()
	{
		UIScrollList list = Up<UIScrollList>(transform);
		if (!controlIsEnabled || list && !list.controlIsEnabled) return;
		if (list)
		{
			list.LastClickedControl = this;
			list.SelectedItem = Container ? (IUIListObject)Container : this;
		}
		if (scriptWithMethodToInvoke && !string.IsNullOrEmpty(methodToInvoke)) scriptWithMethodToInvoke.SendMessage(methodToInvoke, SendMessageOptions.DontRequireReceiver);
		if (list && list.scriptWithMethodToInvoke && !string.IsNullOrEmpty(list.methodToInvoke)) list.scriptWithMethodToInvoke.SendMessage(list.methodToInvoke, SendMessageOptions.DontRequireReceiver);
	}
}

// One UIButton for both plug-ins: EZ GUI's button (Text, methodToInvoke, Click) and NGUI's (state, defaultColor, normalSprite).
public class UIButton : AutoSpriteControlBase
{
	public UIButtonColor.State state;
	Color defColor = Color.white;
	string normal;

	/// <summary>
	/// The immediate argument is ignored and only the state is stored, unlike NGUI, whose SetState
	/// also changes the button's tint and sprite.
	/// </summary>
	public void SetState(UIButtonColor.State s, bool immediate) { state = s; }
	// NGUI: a finger held on the button presses it; lifted, the button is Normal again.
	void OnPress(bool isPressed) { state = isPressed ? UIButtonColor.State.Pressed : UIButtonColor.State.Normal; }

	public Color defaultColor
	{
		get { return defColor; }
		set { defColor = value; UIWidget w = GetComponent<UIWidget>(); if (w && state == UIButtonColor.State.Normal) w.color = value; }
	}

	public string normalSprite
	{
		get { return normal; }
		set { normal = value; UISprite s = GetComponent<UISprite>(); if (s && state == UIButtonColor.State.Normal) s.spriteName = value; }
	}
}

public class UIActionBtn : UIButton { }

public class UIRadioBtn : AutoSpriteControlBase
{
	bool on;

	public bool Value
	{
		get { return on; }
		set
		{
			on = value;
			if (value && transform.parent != null)
				foreach (Transform t in transform.parent) { UIRadioBtn r = t.GetComponent<UIRadioBtn>(); if (r && r != this) r.on = false; }
		}
	}

	public void SetState(int s) { on = s == 0; }

	public override void Click()
	{
		if (controlIsEnabled) Value = true;
		base.Click();
	}
}

public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
	public delegate void CommitDelegate(IKeyFocusable field);
	CommitDelegate commit;
	public string Content { get { return Text; } }
	public void SetCommitDelegate(CommitDelegate d) { commit = d; }
	public void Commit() { if (commit != null) commit(this); }
}

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
	public object data;
	public object Data { get { return data; } set { data = value; } }
	public bool DropHandled { get; set; }
	public UIListItemContainer Container { get { return this; } }

	public string Text
	{
		get { SpriteText s = GetComponentInChildren<SpriteText>(); return s ? s.Text : null; }
		set { SpriteText s = GetComponentInChildren<SpriteText>(); if (s) s.Text = value; }
	}

	Transform Named(Transform t, string n)
	{
		foreach (Transform c in t) { Transform f = c.name == n ? c : Named(c, n); if (f) return f; }
		return null;
	}

	public MonoBehaviour GetElement(string elementName)
	{
		Transform t = Named(transform, elementName);
		if (!t) return null;
		foreach (MonoBehaviour m in t.GetComponents<MonoBehaviour>()) if (m is IUIObject) return m;
		return t.GetComponent<SpriteRoot>();
	}

	public SpriteText GetTextElement(string elementName)
	{
		Transform t = Named(transform, elementName);
		return t ? t.GetComponent<SpriteText>() : null;
	}
}

public class UIScrollList : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public bool controlIsEnabled = true;
	public float itemSpacing = 1f;
	public IUIObject LastClickedControl { get; set; }
	public IUIListObject SelectedItem { get; set; }
	public float ScrollPosition { get; private set; }
	readonly List<GameObject> items = new List<GameObject>();

	public int Count { get { return items.Count; } }

	public UIListItemContainer CreateItem(GameObject prefab) { return CreateItem(prefab, items.Count, false); }

	/// <summary>
	/// doEaseIn is ignored here and the copy is placed at once, unlike EZ GUI, which can ease the
	/// new item into place.
	/// </summary>
	public UIListItemContainer CreateItem(GameObject prefab, int position, bool doEaseIn)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		Insert(go, position);
		UIListItemContainer c = go.GetComponent<UIListItemContainer>();
		return c ? c : go.AddComponent<UIListItemContainer>();
	}

	public void AddItem(GameObject item) { Insert(item, items.Count); }

	void Insert(GameObject go, int position)
	{
		go.transform.parent = transform;
		items.Insert(Mathf.Clamp(position, 0, items.Count), go);
		PositionItems();
	}

	/// <summary>
	/// In this stub only the clamped value is stored and no item moves, unlike EZ GUI, where the
	/// list scrolls its contents to that position.
	/// </summary>
	public void ScrollListTo(float pos) { ScrollPosition = Mathf.Clamp01(pos); }

	public void PositionItems()
	{
		items.RemoveAll(g => !g);
		for (int i = 0; i < items.Count; i++) items[i].transform.localPosition = new Vector3(0, -i * itemSpacing, 0);
	}
}

public class UIPanelBase : MonoBehaviour
{
	public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);
	TransitionCompleteDelegate temp;

	public void BringIn() { Transition(true); }
	public void Dismiss() { Transition(false); }
	public void AddTempTransitionDelegate(TransitionCompleteDelegate d) { temp += d; }

	/// <summary>
	/// The panel is shown or hidden at once by activating its object, and the temporary delegates
	/// run on the next frame with a null transition, unlike EZ GUI, which plays the panel's
	/// transition and passes it on completion.
	/// </summary>
	void Transition(bool show)
	{
		gameObject.SetActive(show);
		EZAnimator.instance.NextFrame(() =>
		{
			TransitionCompleteDelegate d = temp;
			temp = null;
			if (d != null) d(this, null);
		});
	}
}

public class EZUIPanel : UIPanelBase { }

public class UIBistateInteractivePanel : UIPanelBase { }

public class EZAnimator : MonoBehaviour
{
	static EZAnimator inst;
	readonly List<EZAnimation> anims = new List<EZAnimation>();
	System.Action later;
	float last = -1;

	public static EZAnimator instance { get { if (!inst) inst = new GameObject("EZAnimator").AddComponent<EZAnimator>(); return inst; } }

	/// <summary>
	/// Empty in this stub, unlike EZ GUI's EZAnimator, where UnpauseAll resumes paused animations.
	/// </summary>
	public void UnpauseAll() { }
	internal void Add(EZAnimation a) { anims.Add(a); }
	internal void NextFrame(System.Action a) { later += a; }

	void Update()
	{
		float now = Time.realtimeSinceStartup, dt = last < 0 ? 0 : now - last;
		last = now;
		System.Action l = later;
		later = null;
		if (l != null) l();
		foreach (EZAnimation a in anims.ToArray()) if (a.Step(dt)) anims.Remove(a);
	}
}

public abstract class EZAnimation
{
	public enum ANIM_MODE { To, By, FromTo }
	public delegate float Interpolator(float time, float start, float delta, float duration);
	public delegate void CompletionDelegate(EZAnimation anim);
	protected GameObject subject;
	protected Vector3 from, to;
	ANIM_MODE mode;
	Interpolator interp;
	protected float duration;
	float wait, elapsed;
	bool running;
	CompletionDelegate onStart, onDone;

	public object GetSubject() { return subject; }
	protected abstract Vector3 Value { get; set; }
	protected virtual Vector3 End { get { return to; } }
	protected virtual Vector3 At(float t) { return from + (to - from) * interp(t, 0, 1, duration); }

	protected static T Begin<T>(T a, GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate start, CompletionDelegate done) where T : EZAnimation
	{
		a.subject = sub; a.mode = mode; a.to = dest; a.interp = interp; a.duration = dur; a.wait = delay; a.onStart = start; a.onDone = done;
		EZAnimator.instance.Add(a);
		return a;
	}

	internal bool Step(float dt)
	{
		if (!subject) return true;
		elapsed += dt;
		if (elapsed < wait) return false;
		if (!running)
		{
			running = true;
			from = Value;
			if (mode == ANIM_MODE.By) to = from + to;
			if (onStart != null) onStart(this);
		}
		float t = elapsed - wait;
		bool done = t >= duration;
		Value = done ? End : At(t);
		if (done && onDone != null) onDone(this);
		return done;
	}

	const float S = 1.70158f;
	static float Exp(float x) { return (float)System.Math.Pow(2, x); }
	static float Sin(float x) { return (float)System.Math.Sin(x); }
	const float Tau = 2 * (float)System.Math.PI;

	public static float linear(float t, float b, float c, float d) { return c * t / d + b; }
	public static float backIn(float t, float b, float c, float d) { t /= d; return c * t * t * ((S + 1) * t - S) + b; }
	public static float backOut(float t, float b, float c, float d) { t = t / d - 1; return c * (t * t * ((S + 1) * t + S) + 1) + b; }

	public static float elasticOut(float t, float b, float c, float d)
	{
		if (t <= 0) return b;
		if ((t /= d) >= 1) return b + c;
		float p = d * .3f;
		return c * Exp(-10 * t) * Sin((t * d - p / 4) * Tau / p) + c + b;
	}

	public static float elasticInOut(float t, float b, float c, float d)
	{
		if (t <= 0) return b;
		if ((t /= d / 2) >= 2) return b + c;
		float p = d * .45f, s = p / 4;
		t -= 1;
		if (t < 0) return -.5f * c * Exp(10 * t) * Sin((t * d - s) * Tau / p) + b;
		return c * Exp(-10 * t) * Sin((t * d - s) * Tau / p) * .5f + c + b;
	}
}

public class AnimatePosition : EZAnimation
{
	protected override Vector3 Value { get { return subject.transform.localPosition; } set { subject.transform.localPosition = value; } }
	public static AnimatePosition Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate start, CompletionDelegate done) { return Begin(new AnimatePosition(), sub, mode, dest, interp, dur, delay, start, done); }
}

public class AnimateScale : EZAnimation
{
	protected override Vector3 Value { get { return subject.transform.localScale; } set { subject.transform.localScale = value; } }
	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate start, CompletionDelegate done) { return Begin(new AnimateScale(), sub, mode, dest, interp, dur, delay, start, done); }
}

public class AnimateRotation : EZAnimation
{
	protected override Vector3 Value { get { return subject.transform.localEulerAngles; } set { subject.transform.localEulerAngles = value; } }
	public static AnimateRotation Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate start, CompletionDelegate done) { return Begin(new AnimateRotation(), sub, mode, dest, interp, dur, delay, start, done); }
}

public class PunchScale : EZAnimation
{
	protected override Vector3 Value { get { return subject.transform.localScale; } set { subject.transform.localScale = value; } }
	protected override Vector3 End { get { return from; } }
	protected override Vector3 At(float t) { return from + to * (1 - elasticOut(t, 0, 1, duration)); }
	public static PunchScale Do(GameObject sub, Vector3 mag, float dur, float delay, CompletionDelegate start, CompletionDelegate done) { return Begin(new PunchScale(), sub, ANIM_MODE.To, mag, null, dur, delay, start, done); }
}
