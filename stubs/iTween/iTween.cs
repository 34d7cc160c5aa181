// Stand-in for iTween (Unity plug-in): MoveTo/MoveFrom as a component that moves its object over time, then sends oncomplete.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves a GameObject's position over time, in world or local space. MoveFrom first puts the object
/// at the start point and tweens it back to where it was. Each call adds a component that waits out
/// the delay, stops any running tween with identical arguments, eases the position each frame, then
/// sends the oncomplete message and removes itself.
/// </summary>
public class iTween : MonoBehaviour
{
	Hashtable args;
	Vector3 from, to;
	float delay, time, runningTime, percentage, lastRealTime;
	bool isLocal, useRealTime, begun, running, disposed;
	string ease;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return null; }
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length - 1; i += 2) h.Add(args[i], args[i + 1]);
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, CleanArgs(args)); }

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		Vector3 current = local ? target.transform.localPosition : target.transform.position;
		Vector3 start = args.Contains("position") ? (Vector3)args["position"] : Pick(args, current);
		if (local) target.transform.localPosition = start; else target.transform.position = start;
		args["position"] = current;
		Launch(target, args);
	}

	static Hashtable CleanArgs(Hashtable args)
	{
		Hashtable clean = new Hashtable(args.Count);
		foreach (DictionaryEntry e in args)
			clean[e.Key.ToString().ToLower()] = e.Value is int || e.Value is double ? Convert.ToSingle(e.Value) : e.Value;
		return clean;
	}

	static Vector3 Pick(Hashtable args, Vector3 v)
	{
		if (args.Contains("x")) v.x = (float)args["x"];
		if (args.Contains("y")) v.y = (float)args["y"];
		if (args.Contains("z")) v.z = (float)args["z"];
		return v;
	}

	static void Launch(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.delay = args.Contains("delay") ? (float)args["delay"] : 0f;
		t.time = args.Contains("time") ? (float)args["time"] : 1f;
		t.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		t.useRealTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		t.ease = args.Contains("easetype") ? args["easetype"].ToString().ToLower() : "easeoutexpo";
		t.lastRealTime = Time.realtimeSinceStartup;
	}

	float Delta()
	{
		float d = useRealTime ? Time.realtimeSinceStartup - lastRealTime : Time.deltaTime;
		lastRealTime = Time.realtimeSinceStartup;
		return d;
	}

	void Update()
	{
		if (disposed || args == null) return;
		if (!begun)
		{
			delay -= Delta();
			if (delay > 0) return;
			begun = true;
			TweenStart();
		}
		if (!running) return;
		if (percentage < 1f)
		{
			Apply();
			runningTime += Delta();
			percentage = runningTime / time;
		}
		else TweenComplete();
	}

	void TweenStart()
	{
		from = isLocal ? transform.localPosition : transform.position;
		to = args.Contains("position") ? (Vector3)args["position"] : Pick(args, from);
		running = true;
		lastRealTime = Time.realtimeSinceStartup;
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other == this || !other.running || other.disposed) continue;
			bool same = other.args.Count == args.Count;
			foreach (DictionaryEntry e in args)
				if (same && (!other.args.Contains(e.Key) || !Equals(other.args[e.Key], e.Value))) same = false;
			(same ? this : other).Dispose();
			if (same) return;
		}
	}

	void Apply()
	{
		float k = percentage >= 1f ? 1f : Ease(percentage);
		Vector3 p = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
		if (isLocal) transform.localPosition = p; else transform.position = p;
	}

	float Ease(float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case "linear": return t;
			case "easeinback": return t * t * ((s + 1) * t - s);
			case "easeoutback": t -= 1; return t * t * ((s + 1) * t + s) + 1;
			// Any other ease type falls back to this exponential ease-out, whereas iTween gives
			// easeinoutquad, spring and its other types their own curves.
			default: return 1 - (float)Math.Pow(2, -10 * t);
		}
	}

	void TweenComplete()
	{
		running = false;
		percentage = 1f;
		Apply();
		Dispose();
		object method = args["oncomplete"];
		if (method == null) return;
		GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
		if (method is string) target.SendMessage((string)method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		else Debug.LogError("iTween Error: Callback method references must be passed as a String!");
	}

	void Dispose()
	{
		disposed = true;
		running = false;
		Destroy(this);
	}
}
