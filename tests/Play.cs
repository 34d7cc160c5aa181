// Test helpers: the game started from host/ as a player starts it, on a fresh data folder, with the server stand-in on loopback.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static string NewData()
	{
		// A fresh folder per call; none is deleted.
		return Directory.CreateTempSubdirectory("game-").FullName;
	}

	static Process Start(string dll, string args)
	{
		var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, dll) + "\" " + args)
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
		};
		return Process.Start(psi);
	}

	// The data folder's PlayerPrefs file, as the game saved it.
	public static string Prefs(string data) { return File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")); }

	// A phone model for which the game itself picks the slid-out keyboard (PlayerScript.Start): for the tests that ride by keys.
	public const string Keyboard = "Xperia Play R800i";

	// Plays the commands on the game and gives back all it printed.
	public static string Game(string data, string commands, Server server = null, string device = null)
	{
		using Process p = Start("host.dll", "--data \"" + data + "\" --server " + (server?.Address ?? "http://127.0.0.1:1") + (device == null ? "" : " --device \"" + device + "\""));
		// Both streams drain before input is written, so a full pipe can't stall the game while
		// the test waits.
		var err = p.StandardError.ReadToEndAsync();
		var output = p.StandardOutput.ReadToEndAsync();
		// Carriage returns dropped so verbatim commands read the same on any line ending; the
		// trailing quit ends the game.
		p.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
		p.StandardInput.Close();
		Assert.True(p.WaitForExit(120000), "the game did not quit");
		// Errors come last in the same text, so the "Exception" checks see them.
		return output.Result + err.Result;
	}

	// The game from the first scene to the menu, then the commands.
	public static string FromStart(string data, string commands, Server server = null, string device = null)
	{
		return Game(data, "send loadMenu goMenu\nwait 3\n" + commands, server, device);
	}

	public sealed class Server : IDisposable
	{
		readonly Process process;
		public readonly string Address, Data;
		public Server()
		{
			// Port 0 yields a free port, released for the server; another process could take it in
			// between.
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			Data = NewData();
			process = Start("Server.dll", "--port " + port + " --data \"" + Data + "\"");
			process.BeginErrorReadLine();
			// The address is set only once the server reports listening.
			Assert.StartsWith("listening", process.StandardOutput.ReadLine());
			Address = "http://127.0.0.1:" + port;
		}
		public void Dispose() { try { process.Kill(true); } catch (InvalidOperationException) { } }
	}
}
