// The game's file helper: a file's whole text in, a file's whole text out.
using System.IO;

public static class Streams {
	public static string Read (string path) {
		return File.ReadAllText(path);
	}

	public static void Write (string path, string text) {
		File.WriteAllText(path, text);
	}
}
