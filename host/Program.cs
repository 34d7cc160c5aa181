// The start: plays the Unity player's part for this game — settings, the scene table (Scenes.cs), the frame loop,
// and the player's input read as one command a line from standard input (see README.md).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("GAME_DATA"), server = Environment.GetEnvironmentVariable("GAME_SERVER"), device = Environment.GetEnvironmentVariable("GAME_DEVICE");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--server") server = args[++i];
			else if (args[i] == "--device") device = args[++i];
		}
		Engine.DataFolder = Path.GetFullPath(data ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".maxawesome"));
		Directory.CreateDirectory(Engine.DataFolder);
		if (!string.IsNullOrEmpty(server)) Engine.ServerAddress = server;
		if (!string.IsNullOrEmpty(device)) SystemInfo.deviceModel = device;
		Engine.AssetsFolder = Environment.GetEnvironmentVariable("GAME_ASSETS") ?? FindAssets();
		Scenes.Register();
		Engine.LoadScene("start");
		Run(1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			if (line == "quit") break;
			try { Command(line); }
			catch (Exception e) { Engine.Report(e); }
		}
		PlayerPrefs.Flush();
		return 0;
	}

	static string FindAssets()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets", "Resources"))) return Path.Combine(d.FullName, "src", "Assets");
		return Path.GetFullPath("src/Assets");
	}

	// Runs frames for that many seconds of game clock; a frame waits for the answers of the requests in flight.
	static void Run(int frames)
	{
		for (int f = 0; f < frames; f++)
		{
			for (int i = 0; i < 200 && WWW.pending > 0; i++) System.Threading.Thread.Sleep(5);
			Engine.Frame();
		}
	}

	// PATH is a name as GameObject.Find takes it, and may hold spaces ("Main Camera"): the longest run of words that names an active object.
	// A trailing #N names the Nth active object of that path in scene order (list items and level objects share names).
	static GameObject Take(string[] w, ref int at)
	{
		for (int n = w.Length - at; n > 0; n--)
		{
			string path = string.Join(" ", w, at, n);
			int hash = path.LastIndexOf('#'), nth;
			GameObject go = hash > 0 && int.TryParse(path.Substring(hash + 1), out nth) ? GameObject.FindAll(path.Substring(0, hash)).Skip(nth - 1).FirstOrDefault() : GameObject.Find(path);
			if (go != null) { at += n; return go; }
		}
		Console.WriteLine("[host] no active object " + (at < w.Length ? w[at] : ""));
		at = w.Length;
		return null;
	}

	static void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int at = 1;
		GameObject go;
		switch (w[0])
		{
			case "scene": Engine.LoadScene(w[1]); Run(1); break;
			case "wait": Run((int)Math.Round(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture) * 60)); break;
			case "click": if ((go = Take(w, ref at)) != null) Ui.Click(go); Run(1); break;
			case "send":
				if ((go = Take(w, ref at)) != null && at < w.Length) go.SendMessage(w[at], at + 1 < w.Length ? string.Join(" ", w, at + 1, w.Length - at - 1) : null);
				Run(1);
				break;
			case "press": if ((go = Take(w, ref at)) != null) go.SendMessage("OnPress", w[w.Length - 1] == "down"); Run(1); break;
			case "hit": go = Take(w, ref at); Hit(go, Take(w, ref at)); Run(1); break;
			case "key": Input.SetKey(string.Join(" ", w, 1, w.Length - 2), w[w.Length - 1] == "down"); Run(1); break;
			case "tilt": Input.acceleration.y = float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture); Run(1); break;
			case "pointer":
				Input.SetPointer(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture), w[3]);
				Run(1);
				break;
			case "type":
				if ((go = Take(w, ref at)) != null) Ui.Type(go, string.Join(" ", w, at, w.Length - at));
				Run(1);
				break;
			case "show": if (w.Length == 1) Ui.Show(null); else if ((go = Take(w, ref at)) != null) Ui.Show(go); break;
			default: Console.WriteLine("[host] unknown command " + w[0]); break;
		}
	}

	// A contact: the trigger or collision message to PATH's scripts (and its rigidbody's) with OTHER's collider.
	static void Hit(GameObject self, GameObject other)
	{
		if (self == null || other == null) return;
		Collider mine = self.GetComponent<Collider>(), theirs = other.GetComponent<Collider>() ?? other.GetComponentInChildren<Collider>();
		if (mine != null && !mine.enabled || theirs != null && !theirs.enabled) return; // a disabled collider has no contacts
		Rigidbody body = mine != null ? mine.attachedRigidbody : self.GetComponent<Rigidbody>();
		GameObject[] targets = body != null && body.gameObject != self ? new[] { self, body.gameObject } : new[] { self };
		if (mine != null && mine.isTrigger || theirs != null && theirs.isTrigger)
			foreach (GameObject t in targets) t.SendMessage("OnTriggerEnter", theirs);
		else
		{
			Rigidbody rb = theirs != null ? theirs.attachedRigidbody : null;
			Collision c = new Collision
			{
				collider = theirs,
				relativeVelocity = (body != null ? body.velocity : Vector3.zero) - (rb != null ? rb.velocity : Vector3.zero),
				contacts = new[] { new ContactPoint { thisCollider = mine, otherCollider = theirs, point = other.transform.position, normal = Vector3.up } }
			};
			foreach (GameObject t in targets) t.SendMessage("OnCollisionEnter", c);
		}
	}
}
