// Stand-in for PlayerPrefsX (ArrayPrefs2 Unity script): int and Vector3 arrays kept in PlayerPrefs as text ("1|0|2", "x,y,z|x,y,z").
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	static string[] Items(string key) { string s = PlayerPrefs.GetString(key); return s == "" ? new string[0] : s.Split('|'); }

	public static bool SetIntArray(string key, int[] intArray)
	{
		// ArrayPrefs2 itself saves each array as Base64 bytes; this stub saves readable text
		// instead.
		PlayerPrefs.SetString(key, string.Join("|", intArray.Select(i => i.ToString(Inv))));
		return true;
	}
	public static int[] GetIntArray(string key) { return Items(key).Select(s => int.Parse(s, Inv)).ToArray(); }

	public static bool SetVector3Array(string key, Vector3[] vector3Array)
	{
		PlayerPrefs.SetString(key, string.Join("|", vector3Array.Select(v => v.x.ToString("R", Inv) + "," + v.y.ToString("R", Inv) + "," + v.z.ToString("R", Inv))));
		return true;
	}
	public static Vector3[] GetVector3Array(string key)
	{
		return Items(key).Select(s => s.Split(',').Select(f => float.Parse(f, Inv)).ToArray()).Select(f => new Vector3(f[0], f[1], f[2])).ToArray();
	}
}
