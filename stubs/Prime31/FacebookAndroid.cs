// Stand-in for Prime31 Facebook for Android (Unity plug-in): a local user signs in when asked; graph requests are answered from friends.json; results come a frame later as FacebookManager events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public enum FacebookSessionDefaultAudience { None, OnlyMe, Friends, Everyone, EVERYONE = Everyone }

public static class FacebookAndroid
{
	// The granted permissions; the key exists while a session is open (the SDK keeps its token across restarts).
	const string SessionKey = "prime31.facebook.session";
	public static readonly List<Dictionary<string, string>> dialogs = new List<Dictionary<string, string>>();

	public static string friendsFile
	{
		get { return Environment.GetEnvironmentVariable("FB_FRIENDS_FILE") ?? Path.GetFullPath(Path.Combine(Application.dataPath, "..", "..", "stubs", "Prime31", "friends.json")); }
	}

	public static bool isSessionValid() { return PlayerPrefs.HasKey(SessionKey); }
	public static List<object> getSessionPermissions() { return PlayerPrefs.GetString(SessionKey).Split(',').Where(p => p != "").Cast<object>().ToList(); }
	static void Grant(string[] permissions) { PlayerPrefs.SetString(SessionKey, string.Join(",", getSessionPermissions().Cast<string>().Union(permissions))); }

	/// <summary>
	/// The real plug-in shows Facebook's login screen, where the user may decline; here the session
	/// always opens with every asked permission.
	/// </summary>
	public static void loginWithReadPermissions(string[] permissions)
	{
		Debug.Log("[Facebook] login asked for " + string.Join(",", permissions));
		FacebookManager.Later(() =>
		{
			Grant(permissions);
			Debug.Log("[Facebook] session opened, permissions " + string.Join(",", getSessionPermissions()));
			FacebookManager.sessionOpenedEvent?.Invoke();
		});
	}

	/// <summary>
	/// Granted without asking the user, unlike the real plug-in.
	/// </summary>
	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
	{
		Debug.Log("[Facebook] publish permissions asked: " + string.Join(",", permissions));
		FacebookManager.Later(() =>
		{
			if (!isSessionValid()) { Debug.Log("[Facebook] reauthorization failed: no open session"); return; }
			Grant(permissions);
			FacebookManager.reauthorizationSucceededEvent?.Invoke();
		});
	}

	public static void logout()
	{
		PlayerPrefs.DeleteKey(SessionKey);
		Debug.Log("[Facebook] logged out");
	}

	/// <summary>
	/// The real plug-in queries the Graph API over the network; here only me and me/friends are
	/// answered, from the friends file.
	/// </summary>
	public static void graphRequest(string graphPath, string httpMethod, Dictionary<string, string> parameters)
	{
		Debug.Log("[Facebook] graph request " + httpMethod + " " + graphPath);
		FacebookManager.Later(() =>
		{
			string error;
			object result = Answer(graphPath.Trim('/'), parameters, out error);
			if (result != null) FacebookManager.graphRequestCompletedEvent?.Invoke(result);
			else
			{
				Debug.Log("[Facebook] graph request failed: " + error);
				FacebookManager.graphRequestFailedEvent?.Invoke(error);
			}
		});
	}

	static object Answer(string path, Dictionary<string, string> parameters, out string error)
	{
		error = null;
		if (!isSessionValid()) error = "no open session";
		else if (!File.Exists(friendsFile)) error = "no friends file " + friendsFile;
		else if (path != "me" && path != "me/friends") error = "unsupported graph path " + path;
		if (error != null) return null;
		Hashtable data = (Hashtable)FromJson(JsonDocument.Parse(File.ReadAllText(friendsFile)).RootElement);
		string fields = null;
		parameters?.TryGetValue("fields", out fields);
		Hashtable me = (Hashtable)data["me"];
		if (path == "me") return Pick(me, fields ?? string.Join(",", me.Keys.Cast<string>()));
		ArrayList friends = new ArrayList();
		foreach (Hashtable f in (ArrayList)data["friends"]) friends.Add(Pick(f, fields ?? "name"));
		return new Hashtable { { "data", friends } };
	}

	// Facebook answers the id and the asked fields it has (email only with its permission, installed only when true).
	static Hashtable Pick(Hashtable entry, string fields)
	{
		Hashtable h = new Hashtable { { "id", entry["id"] } };
		foreach (string f in fields.Split(','))
			if (entry.ContainsKey(f) && !(entry[f] is false) && (f != "email" || getSessionPermissions().Contains("email"))) h[f] = entry[f];
		return h;
	}

	static object FromJson(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable h = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = FromJson(p.Value);
				return h;
			case JsonValueKind.Array: return new ArrayList(e.EnumerateArray().Select(FromJson).ToArray());
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}

	/// <summary>
	/// The real plug-in shows Facebook's dialog; here, given a session, each dialog succeeds at
	/// once with a post id made from the from parameter and a count.
	/// </summary>
	public static void showDialog(string dialogType, Dictionary<string, string> parameters)
	{
		FacebookManager.Later(() =>
		{
			if (!isSessionValid())
			{
				Debug.Log("[Facebook] " + dialogType + " dialog failed: no open session");
				FacebookManager.dialogFailedEvent?.Invoke("no open session");
				return;
			}
			dialogs.Add(parameters);
			Debug.Log("[Facebook] " + dialogType + " dialog posted: " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
			string from;
			parameters.TryGetValue("from", out from);
			FacebookManager.dialogCompletedWithUrlEvent?.Invoke("fbconnect://success?post_id=" + from + "_" + dialogs.Count);
		});
	}
}

// Prime31's event hub: a hidden object (DontDestroyOnLoad) that delivers what the SDK answers, one frame after the call.
public class FacebookManager : MonoBehaviour
{
	public static Action sessionOpenedEvent, reauthorizationSucceededEvent;
	public static Action<object> graphRequestCompletedEvent;
	public static Action<string> graphRequestFailedEvent, dialogCompletedWithUrlEvent, dialogFailedEvent;
	static readonly List<Action> pending = new List<Action>();
	static FacebookManager instance;

	internal static void Later(Action answer)
	{
		pending.Add(answer);
		if (instance) return;
		GameObject go = new GameObject("prime[31]");
		DontDestroyOnLoad(go);
		instance = go.AddComponent<FacebookManager>();
	}

	void Update()
	{
		for (int n = pending.Count; n > 0 && pending.Count > 0; n--)
		{
			Action answer = pending[0];
			pending.RemoveAt(0);
			answer();
		}
	}
}

public static class ResultLogger
{
	public static void logHashtable(Hashtable result) { Debug.Log(Describe(result)); }
	static string Describe(object o)
	{
		if (o is Hashtable) return "{" + string.Join(", ", ((Hashtable)o).Cast<DictionaryEntry>().Select(e => e.Key + ": " + Describe(e.Value))) + "}";
		if (o is ArrayList) return "[" + string.Join(", ", ((ArrayList)o).Cast<object>().Select(Describe)) + "]";
		return o == null ? "null" : o.ToString();
	}
}
