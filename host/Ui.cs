// The start: the player's taps, typing and reading of the screen, delivered as the UI plug-ins deliver them.
using System;
using System.Linq;
using UnityEngine;

static class Ui
{
	// NGUI: OnClick to the object and its UIEventListener; EZ GUI: the control's Click (list's LastClickedControl, methodToInvoke).
	// A control whose collider is off, or an EZ GUI control not enabled, takes no tap.
	public static void Click(GameObject go)
	{
		AutoSpriteControlBase ez = go.GetComponent<AutoSpriteControlBase>();
		Collider c = go.GetComponent<Collider>();
		if (c != null && !c.enabled || ez != null && !ez.controlIsEnabled) return;
		if (ez != null) ez.Click();
		else go.SendMessage("OnClick");
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l != null && l.onClick != null) l.onClick(go);
	}

	public static void Type(GameObject go, string text)
	{
		UITextField field = go.GetComponent<UITextField>();
		field.Text = text;
		field.Commit();
	}

	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	// The screen: the text of every active label, or of one object and its children.
	public static void Show(GameObject root)
	{
		GameObject[] roots = root != null ? new[] { root } : Engine.Roots();
		foreach (GameObject r in roots)
		{
			foreach (UILabel l in r.GetComponentsInChildren<UILabel>())
				if (!string.IsNullOrEmpty(l.text)) Console.WriteLine("[show] " + PathOf(l.transform) + ": " + l.text);
			foreach (SpriteText s in r.GetComponentsInChildren<SpriteText>())
				if (!string.IsNullOrEmpty(s.Text)) Console.WriteLine("[show] " + PathOf(s.transform) + ": " + s.Text);
		}
	}
}
