// Stand-in for the game's web server (games/maxfastwheel/*.php) and the Facebook picture host (graph.facebook.com/<id>/picture).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

static class Program
{
	static string data;
	static readonly object gate = new object();
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	static readonly byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR42mP4DwQACfsD/Wj6HMwAAAAASUVORK5CYII=");

	static async Task<int> Main(string[] args)
	{
		string port = Environment.GetEnvironmentVariable("SERVER_PORT");
		data = Environment.GetEnvironmentVariable("SERVER_DATA");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = args[++i];
			else if (args[i] == "--data") data = args[++i];
		}
		if (string.IsNullOrEmpty(port)) port = "8765";
		if (!int.TryParse(port, out int p) || p < 1 || p > 65535) { Console.Error.WriteLine("bad port: " + port); return 2; }
		if (string.IsNullOrEmpty(data)) data = Directory.CreateTempSubdirectory("server-").FullName;
		Directory.CreateDirectory(data);
		var listener = new HttpListener();
		string prefix = "http://127.0.0.1:" + p + "/";
		listener.Prefixes.Add(prefix);
		try { listener.Start(); }
		catch (HttpListenerException e) { Console.Error.WriteLine("cannot listen on " + prefix + ": " + e.Message); return 1; }
		Console.Error.WriteLine("data folder: " + Path.GetFullPath(data));
		Console.WriteLine("listening on " + prefix);
		Console.Out.Flush();
		while (true)
		{
			HttpListenerContext ctx;
			try { ctx = await listener.GetContextAsync(); }
			catch (Exception e) { Console.Error.WriteLine(e.Message); continue; }
			_ = Task.Run(() => Serve(ctx));
		}
	}

	static void Serve(HttpListenerContext ctx)
	{
		var res = ctx.Response;
		try
		{
			var req = ctx.Request;
			string path = req.Url.AbsolutePath.TrimEnd('/');
			string route = path.Substring(path.LastIndexOf('/') + 1).ToLowerInvariant();
			// Any path whose last segment is picture gets the same built-in PNG whatever the id,
			// whereas the Facebook Graph picture endpoint gives each user's own profile picture.
			if (route == "picture") { Send(res, 200, "image/png", png); return; }
			var form = Form(req);
			string answer;
			lock (gate) answer = Answer(route, form);
			Console.Error.WriteLine(req.HttpMethod + " " + req.Url.PathAndQuery + " -> " + (answer.Length > 60 ? answer.Substring(0, 60) + "..." : answer).Replace('\n', ' '));
			Send(res, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(answer));
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("bad request: " + e.Message);
			try { Send(res, 400, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("ERROR: bad request")); } catch { }
		}
		finally { try { res.Close(); } catch { } }
	}

	static Dictionary<string, string> Form(HttpListenerRequest req)
	{
		var all = new Dictionary<string, string>();
		void Add(NameValueCollection c) { foreach (string k in c.AllKeys) if (k != null) all[k] = c[k]; }
		Add(HttpUtility.ParseQueryString(req.Url.Query));
		if (req.HasEntityBody)
		{
			string body;
			using (var r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
			string type = req.ContentType ?? "";
			if (type.Length == 0 || type.Contains("x-www-form-urlencoded")) Add(HttpUtility.ParseQueryString(body));
		}
		return all;
	}

	static string Answer(string route, Dictionary<string, string> f)
	{
		string Get(string k) => f.TryGetValue(k, out var v) ? v : "";
		switch (route)
		{
			case "adduser.php":
			{
				var users = Load<Dictionary<string, Dictionary<string, string>>>("users.json");
				string key = Get("fbid") != "" ? Get("fbid") : Get("UserID");
				users[key] = f;
				Save("users.json", users);
				return "ok";
			}
			case "postchallenge.php":
			{
				var list = Load<List<Dictionary<string, string>>>("challenges.json");
				if (list.Any(c => c.GetValueOrDefault("ch2") == Get("ch2") && c.GetValueOrDefault("levelid") == Get("levelid"))) return "present";
				list.Add(f);
				Save("challenges.json", list);
				return "ok";
			}
			case "postrandomchallenge.php":
			{
				var list = Load<List<Dictionary<string, string>>>("randomChallenges.json");
				list.Add(f);
				Save("randomChallenges.json", list);
				return "ok";
			}
			case "uploadlevel.php":
			{
				if (!f.ContainsKey("level")) return "ERROR: no level";
				var levels = Load<Dictionary<string, string>>("levels.json");
				string id = Get("uniqueID").Trim().ToUpperInvariant();
				if (!levels.ContainsKey(id))
				{
					int n = levels.Count + 1;
					while (levels.ContainsKey(id = "LV" + n.ToString("D4"))) n++;
				}
				levels[id] = Get("level");
				Save("levels.json", levels);
				return id;
			}
			case "getlevel.php":
			{
				var levels = Load<Dictionary<string, string>>("levels.json");
				string id = Get("uniqueID").Trim().ToUpperInvariant();
				return levels.TryGetValue(id, out var level) ? level : "ERROR: no level with id " + id;
			}
			default:
				return "ok";
		}
	}

	static T Load<T>(string name) where T : new()
	{
		string file = Path.Combine(data, name);
		return File.Exists(file) ? JsonSerializer.Deserialize<T>(File.ReadAllText(file)) ?? new T() : new T();
	}

	static void Save(string name, object value)
	{
		string file = Path.Combine(data, name);
		File.WriteAllText(file + ".tmp", JsonSerializer.Serialize(value, json));
		File.Move(file + ".tmp", file, true);
	}

	static void Send(HttpListenerResponse res, int status, string type, byte[] body)
	{
		res.StatusCode = status;
		res.ContentType = type;
		res.ContentLength64 = body.Length;
		res.OutputStream.Write(body, 0, body.Length);
	}
}
