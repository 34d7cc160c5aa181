// Facebook, friend challenges and Game Center (jobs 20-22), played through the host as a player does.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class FacebookTests
{
	/// <summary>
	/// Opens the challenge panel from the level 1 entry of the career grid, then waits 3 seconds
	/// for the friend lists to fill.
	/// </summary>
	const string Open = "click Grid/level 1/Challenge\nwait 3\n";
	/// <summary>
	/// Clicks the first playing friend's challenge button twice. The first click only arms it,
	/// showing the "sure?" label checked further down, and the second click sends the challenge.
	/// </summary>
	const string Anna = "click fbpanel/playing/friend(Clone)/chalenge_btn\nclick fbpanel/playing/friend(Clone)/chalenge_btn\nwait 3\n";
	/// <summary>
	/// Challenges one stranger from a freshly opened panel. It is repeated five times below to use
	/// up the count of 5.
	/// </summary>
	const string Random = Open + "click fbpanel/random\nwait 2\n";
	/// <summary>
	/// The Messenger text the game shows when the same friend is challenged again on the same
	/// level.
	/// </summary>
	const string Present = "There is already an active challenge for your friend in this level.";
	/// <summary>
	/// The text is escaped so the count is literal, since the output is full of brackets and
	/// parentheses.
	/// </summary>
	static int Count(string o, string t) { return Regex.Matches(o, Regex.Escape(t)).Count; }
	/// <summary>
	/// Reads a file that the server process keeps in its own data folder, such as its stored users
	/// or challenges.
	/// </summary>
	static string Server(Play.Server s, string file) { return File.ReadAllText(Path.Combine(s.Data, file)); }
	// The balance shown at each `show Balance`, as steps from the first.
	static int[] Steps(string o)
	{
		// Captures the number printed under each Balance header and drops thousands separators, so
		// "1,200" is read as 1200.
		int[] b = Regex.Matches(o, @"\[show\] Balance: AWESOMES\n([\d,]+)").Select(m => int.Parse(m.Groups[1].Value.Replace(",", ""))).ToArray();
		// Gives the differences between neighbouring balances. For example, 200, 220 and 250 give
		// {20, 30}. Fewer than two shows give an empty array.
		return b.Skip(1).Select((v, i) => v - b[i]).ToArray();
	}
	// A saved game whose level 1 has a score and whose first awesomes were paid (the careerLevels.txt row and tutorial flag 13, as a device keeps them after a play).
	static string Scored()
	{
		string data = Play.NewData();
		Play.FromStart(data, "");
		string file = Path.Combine(data, "careerLevels.txt");
		// The Regex instance's Replace is given a count of 1, so only the first highscore="0" in
		// file order becomes 100.
		File.WriteAllText(file, new Regex("highscore=\"0\"").Replace(File.ReadAllText(file), "highscore=\"100\"", 1));
		string prefs = Path.Combine(data, "PlayerPrefs.txt");
		// Matches "tutorialFlags", a tab and thirteen "digits|" groups, then rewrites the
		// fourteenth flag, index 13, from 0 to 1. If that flag is not 0, nothing changes.
		File.WriteAllText(prefs, Regex.Replace(File.ReadAllText(prefs), @"(tutorialFlags\t(\d+\|){13})0", "${1}1"));
		return data;
	}
	/// <summary>
	/// Runs from the start, opens the career list and waits 4 seconds before the commands. A null
	/// server makes Play.Game pass an address where nothing listens.
	/// </summary>
	static string Career(string data, string commands, Play.Server server) { return Play.FromStart(data, "click menu2/career\nwait 4\n" + commands, server); }

	[Fact]
	public void LoginSendsThePlayersRowPaysTheBonusOnceAndLogsOut()
	{
		using var server = new Play.Server();
		string data = Play.NewData();
		// Logs in and checks the money afterwards. The first login pays the bonus, which takes the
		// player to 200.
		string o = Play.FromStart(data, "click menu2/fbconnect\nwait 5\nshow userMoney", server);
		// The login order: the session opens, then the friends request, then exactly one line,
		// then the request for the player's own profile.
		Assert.Matches(@"\[Facebook\] session opened[^\n]*\n\[Facebook\] graph request GET me/friends\n[^\n]*\n\[Facebook\] graph request GET /me", o);
		Assert.Contains("[show] userMoney: AWESOMES\n200\n", o);
		string users = Server(server, "users.json");
		// The profile fields and device name that the server stored for this player.
		foreach (string field in new[] { "\"fbid\": \"100000000000001\"", "\"name\": \"Max Rider\"", "\"email\": \"max.rider@example.com\"", "\"device\": \"Android\"" }) Assert.Contains(field, users);
		Assert.Contains("fbid\t100000000000001\n", Play.Prefs(data));
		// A second run logs out, logs in again and logs out. The money is still 200, which shows
		// the login bonus is not paid twice.
		o = Play.FromStart(data, "click menu2/fblogout\nshow loginPanel\nclick menu2/fbconnect\nwait 5\nshow userMoney\nclick menu2/fblogout", server);
		Assert.Contains("[Facebook] logged out\n[show] loginPanel/label: LOGIN\n[Facebook] login asked for email", o);
		Assert.Contains("[show] userMoney: AWESOMES\n200\n", o);
		// After logout, the saved session key is gone from the prefs.
		Assert.DoesNotContain("prime31.facebook.session", Play.Prefs(data));
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void ChallengeAFriendTwiceNotifyThemAndChallengeStrangersUntilNoneAreLeft()
	{
		using var server = new Play.Server();
		string data = Play.NewData();
		// One run of level 1: start, hold the right arrow, hit the finish line with the neck, then
		// return to the menu. This gives level 1 a score, which it must have before it can be
		// challenged.
		string play = "click Grid/level 1\nwait 5\nclick LevelStart/start\nwait 6\nkey RightArrow down\nwait 3\nhit FinishLine/object max_Neck\nwait 15\nclick FinishPanel/Menu\nwait 3\n";
		// Five Balance shows: one on opening, one after challenging the friend, one after
		// notifying them, one after the rejected repeat, and one after five strangers plus a sixth
		// refused attempt.
		string o = Play.FromStart(data, "click menu2/fbconnect\nwait 5\nclick menu2/career\nwait 4\n" + play + "click menu2/career\nwait 4\n" + Open + "show fbpanel\nshow Balance\n"
			+ Anna + "show Balance\nshow Notifications/title\nclick Notifications/btn1\nwait 4\nshow Balance\n" + Open + Anna + "show Messenger\nshow Balance\n"
			+ string.Concat(Enumerable.Repeat(Random, 5)) + Open + "show fbpanel/random\nclick fbpanel/random\nwait 1\nshow Messenger\nshow Balance", server);
		Assert.Contains("playing/friend(Clone)/name: Anna Berg\n[show] fbpanel/playing/friend(Clone)/chalenge_btn/label: Challenge\n[show] fbpanel/playing/friend(Clone)/name: Chloe Dupont", o);
		// Each list is sorted by name, the playing list comes before the not-playing list, and the
		// stranger count starts at 5.
		Assert.Matches(@"Anna Berg\n.*\n.*Chloe Dupont\n.*\n.*Emma Fischer\n.*\n.*notPlaying/friend\(Clone\)/name: Bruno Costa\n.*\n.*Dario Esposito\n.*\n.*Felix Garcia\n.*\n\[show\] fbpanel/random/count: 5\n", o);
		Assert.Contains("[show] Notifications/title: Notify Friend", o);
		Assert.Contains("[Facebook] feed dialog posted: from=100000000000001, to=100000000000011", o);
		Assert.Contains("[show] Messenger/text: " + Present, o);
		Assert.Contains("[show] fbpanel/random/count: 0\n[show] Messenger/text: You cannot challenge anymore strangers today.", o);
		// A friend challenge pays 20 and the notification pays 30. The repeat pays 0, and the five
		// strangers pay 100 in all, 20 each.
		Assert.Equal(new[] { 20, 30, 0, 100 }, Steps(o));
		string challenges = Server(server, "challenges.json");
		// The friend was challenged twice on level 1 but has only one stored row.
		Assert.Equal(1, Count(challenges, "\"ch2\": \"100000000000011\""));
		Assert.Contains("\"levelid\": \"level 1\"", challenges);
		Assert.Contains("\"score\": \"100\"", challenges);
		Assert.Equal(5, Count(Server(server, "randomChallenges.json"), "\"levelid\": \"level 1\""));
		// The stranger count, run down to zero, is saved in the prefs.
		Assert.Contains("RandomStrangers\t0\n", Play.Prefs(data));
		Assert.DoesNotContain("Exception", o);
	}

	// Game Center: the game signs in at start; the screens, and the reports of the menu, the store, the career list and play.
	[Fact]
	public void GameCenterSignsInAtStartAndGetsTheReportsOfMenuStoreCareerAndPlay()
	{
		string data = Scored();
		// Adds a saved front-flip total before the start, so the report sent after one flip in
		// play is checked against it.
		File.AppendAllText(Path.Combine(data, "PlayerPrefs.txt"), "frontflips\t124\n");
		// Opens the leaderboards and achievements, touches Max twice, rates, buys a helmet, then
		// plays level 1 with one front flip. It then dies on spikes and restarts the level.
		string o = Play.FromStart(data, "click menu2/leaderboards\nclick menu2/achievements\nclick Max\nwait 3\nclick Max\nclick options/rate\nwait 3\n"
			+ "click menu1/storeBtn\nwait 2\nclick helmetList/grid/1/buy_btn\nclick menu2/career\nwait 4\nclick Grid/level 1\nwait 5\n"
			+ "click LevelStart/start\nwait 1\nsend Counter blip\nsend Counter startRace\nwait 1\npress Button_D down\npress Button_D up\nwait 0.1\nsend MainBody OnFFlipPress\nwait 0.7\nsend MainBody OnFFlipRelease\nwait 1\n"
			+ "hit max_Neck Spikes/object\nwait 6\nsend LevelLoader firstPanel\nclick LevelStart/start\nwait 1");
		// The two UI calls come first, then the hands-on progress from touching Max, then the
		// score report.
		Assert.Contains("[Social] leaderboard UI\n[Social] achievements UI\n[Social] progress handson 100 sent\nReported score successfully", o);
		// Max was touched twice, yet the hands-on progress is sent once.
		Assert.Equal(1, Count(o, "[Social] progress handson"));
		Assert.Contains("[Social] progress gearingup 100 sent\n[Social] progress fashionvictim 10 sent", o);
		Assert.Contains("[Social] score gamescores 100 sent", o);
		Assert.Contains("[Social] progress frontflip 25 sent", o);
		Assert.Contains("[Social] progress partoftheprocess 10 sent", o);
		// The achievement is sent once across the death and the restart, and its flag is kept in
		// the prefs.
		Assert.Equal(1, Count(o, "[Social] progress ach1 100 sent"));
		Assert.Contains("ach1\t1\n", Play.Prefs(data));
		Assert.Contains("gcid\tlocal-player\n", Play.Prefs(data));
		Assert.DoesNotContain("Exception", o);
	}

	// The career list opened with the stand-in's friends read from the given entries.
	static string WithFriends(string data, string friends, string commands, Play.Server server = null, string me = ", \"first_name\": \"Max\", \"email\": \"m@example.com\"")
	{
		// Writes a profile whose "me" entry takes the optional fields from me, plus the given
		// friend entries.
		string file = Path.Combine(data, "friends.json");
		File.WriteAllText(file, "{\"me\": {\"id\": \"1\", \"name\": \"Max Rider\"" + me + "}, \"friends\": [" + friends + "]}");
		// The host process is started after this, so it inherits the variable and reads its
		// friends from this file.
		Environment.SetEnvironmentVariable("FB_FRIENDS_FILE", file);
		// The variable is cleared in finally, even when the run fails, so later tests in this
		// process do not see it.
		try { return Career(data, commands, server); }
		finally { Environment.SetEnvironmentVariable("FB_FRIENDS_FILE", null); }
	}

	[Fact]
	public void FriendsAreSplitByInstalledAndSortedByNameAndTheListsPayTheBonusOnce()
	{
		string data = Scored();
		// Only entries with installed set to true count as playing. Entries where it is false or
		// missing count as not playing. The entry with id 3 has an escaped name and is expected as
		// "Facebook friend", in its sorted place.
		string o = WithFriends(data, "{\"id\": \"5\", \"name\": \"Zoe Young\", \"installed\": true}, {\"id\": \"4\", \"name\": \"Yann Xu\"}, {\"id\": \"3\", \"name\": \"&#x0041;dam\", \"installed\": false}, " +
			"{\"id\": \"2\", \"name\": \"Amy Lee\", \"installed\": true}, {\"id\": \"6\", \"name\": \"Carl Diaz\"}", Open + "show fbpanel\nshow Balance\nclick fbpanel/close\n" + Open + "wait 2\nshow Balance");
		// Collects "list:name" pairs in the order the game printed them.
		string names = string.Join(",", Regex.Matches(o, @"fbpanel/(\w+)/friend\(Clone\)/name: (.*)").Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value));
		Assert.Equal("playing:Amy Lee,playing:Zoe Young,notPlaying:Carl Diaz,notPlaying:Facebook friend,notPlaying:Yann Xu", names);
		// The balance is the same at both shows, so opening the panel a second time pays nothing.
		// The bonus flag is saved as 1.
		Assert.Equal(new[] { 0 }, Steps(o));
		Assert.Contains("[show] Balance: AWESOMES\n200\n", o);
		Assert.Contains("FBBonus\t1\n", Play.Prefs(data));
		Assert.DoesNotContain("Exception", o);
		// With no friend playing, the not-playing list is the one shown and challenged from.
		o = WithFriends(Scored(), "{\"id\": \"7\", \"name\": \"Ida Moe\"}", Open + "click fbpanel/notPlaying/friend(Clone)/chalenge_btn\nshow fbpanel");
		Assert.Contains("[show] fbpanel/notPlaying/friend(Clone)/chalenge_btn/label: sure?", o);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void AProfileWithoutEmailOrFirstNameIsStillSentAndKept()
	{
		using var server = new Play.Server();
		string data = Scored();
		// An empty me drops the first name and email from the profile.
		string o = WithFriends(data, "", Open, server, "");
		Assert.Contains("\"fbid\": \"1\"", Server(server, "users.json"));
		Assert.Contains("fbid\t1\n", Play.Prefs(data));
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void TheDuplicateAnswerIsPerFriendAndLevelAndPaysNothing()
	{
		using var server = new Play.Server();
		string data = Scored();
		// Challenges the first friend of each list and declines each notification with btn2. It
		// then challenges the first playing friend again on the same level.
		string o = Career(data, Open + "show Balance\n" + Anna + "click Notifications/btn2\nwait 1\nshow Balance\n" + Open + "click fbpanel/notPlayingBtn\n"
			+ Anna.Replace("playing/", "notPlaying/") + "click Notifications/btn2\nwait 1\nshow Balance\n" + Open + "click fbpanel/playingBtn\n" + Anna + "show Messenger\nshow Balance", server);
		// Each friend pays 20 once, and the repeat for the same friend and level pays 0.
		Assert.Equal(new[] { 20, 20, 0 }, Steps(o));
		Assert.Contains("[show] Messenger/text: " + Present, o);
		// Declining with btn2 never posts a feed dialog.
		Assert.DoesNotContain("feed dialog", o);
		string challenges = Server(server, "challenges.json");
		Assert.Equal(2, Count(challenges, "\"levelid\": \"level 1\""));
		Assert.Contains("\"ch2\": \"100000000000012\"", challenges);
	}

	[Fact]
	public void StrangersAreFivePerInstallAndTheCountIsKeptAcrossRestarts()
	{
		using var server = new Play.Server();
		string data = Scored();
		// Two stranger challenges in one run. The count then read after a restart is 3.
		Career(data, Random + Random, server);
		string o = Career(data, Open + "show fbpanel/random", server);
		Assert.Contains("[show] fbpanel/random/count: 3\n", o);
		Assert.Contains("RandomStrangers\t3\n", Play.Prefs(data));
		// Each stored stranger challenge carries the player's first name.
		Assert.Equal(2, Count(Server(server, "randomChallenges.json"), "\"name\": \"Max\""));
		// With the server down, a challenge is neither paid nor counted.
		data = Scored();
		// A null server makes Play.Game pass an address where nothing listens, so the challenge
		// fails. The balance stays the same and the count stays at 5.
		o = Career(data, Open + "show Balance\nclick fbpanel/random\nwait 2\nshow Balance", null);
		Assert.Equal(new[] { 0 }, Steps(o));
		Assert.Contains("RandomStrangers\t5\n", Play.Prefs(data));
	}
}
