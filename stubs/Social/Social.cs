// Stand-in for Unity's Social API (Game Center / Google Play): Authenticate signs in a local player, as Unity's local platform does;
// before that reports answer false, after it they are sent (printed) and answer true.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile { string id { get; } Texture2D image { get; } }
	public interface ILocalUser : IUserProfile { bool authenticated { get; } IUserProfile[] friends { get; } void Authenticate(Action<bool> callback); }
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool signedIn;
			public string id { get { return signedIn ? "local-player" : "0"; } }
			public Texture2D image { get { return null; } }
			public bool authenticated { get { return signedIn; } }
			public IUserProfile[] friends { get { return new IUserProfile[0]; } }
			public void Authenticate(Action<bool> callback) { signedIn = true; callback?.Invoke(true); }
		}
		static readonly LocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }
		static void Report(string what, Action<bool> callback)
		{
			Debug.Log("[Social] " + what + (user.signedIn ? " sent" : " (no signed-in player)"));
			callback?.Invoke(user.signedIn);
		}
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Report("progress " + achievementID + " " + progress.ToString(System.Globalization.CultureInfo.InvariantCulture), callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Report("score " + board + " " + score, callback); }
		/// <summary>
		/// These only log here; Unity opens the platform's achievements or leaderboard UI.
		/// </summary>
		public static void ShowAchievementsUI() { Debug.Log("[Social] achievements UI"); }
		public static void ShowLeaderboardUI() { Debug.Log("[Social] leaderboard UI"); }
	}
}
