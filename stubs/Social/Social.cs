// Stand-in for Unity's Social API (Game Center / Google Play): no player is signed in, so reports answer false; each one is printed.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile { string id { get; } Texture2D image { get; } }
	public interface ILocalUser : IUserProfile { bool authenticated { get; } IUserProfile[] friends { get; } }
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public string id { get { return "0"; } }
			public Texture2D image { get { return null; } }
			public bool authenticated { get { return false; } }
			public IUserProfile[] friends { get { return new IUserProfile[0]; } }
		}
		static readonly LocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }
		static void Report(string what, Action<bool> callback)
		{
			Debug.Log("[Social] " + what + " (no signed-in player)");
			callback?.Invoke(false);
		}
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Report("progress " + achievementID + " " + progress.ToString(System.Globalization.CultureInfo.InvariantCulture), callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Report("score " + board + " " + score, callback); }
		public static void ShowAchievementsUI() { Report("achievements UI", null); }
		public static void ShowLeaderboardUI() { Report("leaderboard UI", null); }
	}
}
