// The start and the Menu scene (jobs 1-5, 11's Menu part), played through the host as a player does.
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The text is escaped so the count is literal, since brackets and slashes appear in the
	/// output.
	/// </summary>
	static int Count(string output, string text) { return Regex.Matches(output, Regex.Escape(text)).Count; }

	[Fact]
	public void StartGoesThroughTheWarningToTheMenuAndLoadsTheSavedStateAfter()
	{
		string data = Play.NewData();
		// "show" with no target prints every label in the scene, which the next asserts search.
		string first = Play.FromStart(data, "show");
		// The first scenes load in order: start, then the warning sign, then the Menu.
		Assert.Matches(@"\[scene\] start\s+\[scene\] warningSign\s+\[scene\] Menu", first);
		Assert.Contains("Init New User", first);
		foreach (string label in new[] { "play", "options", "store", "more", "connect", "achievements", "editor", "logout", "leaderboards", "career", "language", "music", "sound" })
			Assert.Contains("/label: " + label + "\n", first);
		// Exactly two back labels appear among the printed labels.
		Assert.Equal(2, Count(first, "/label: back\n"));
		// The first start writes the shipped career list into the data folder.
		Assert.Contains("<level key =\"beach1\"", File.ReadAllText(Path.Combine(data, "careerLevels.txt")));
		// A second start on the same folder loads the saved state and does not set up a new user
		// again.
		string second = Play.FromStart(data, "show");
		Assert.DoesNotContain("Init New User", second);
		Assert.Contains("[show] menu1/play/label: play", second);
		Assert.DoesNotContain("Exception", first + second);
	}

	[Fact]
	public void TermsPromptUntilTheyAreAcceptedAndNoQuits()
	{
		string data = Play.NewData();
		// Refusing the terms quits, and reloading the Menu prompts again. Accepting saves terms as
		// 1, so a later start shows no prompt.
		string first = Play.FromStart(data, "send Main Camera OnTermsNo\nscene Menu\nwait 1\nsend Main Camera OnTermsYes");
		Assert.Equal(2, Count(first, "[Terms] prompt"));
		Assert.Equal(1, Count(first, "[Quit]"));
		Assert.Contains("terms\t1", Play.Prefs(data));
		Assert.DoesNotContain("[Terms] prompt", Play.FromStart(data, ""));
	}

	[Fact]
	public void NavigationOptionsEulaAndTheExitAlert()
	{
		string data = Play.NewData();
		// Three Escape presses are logged. The exit alert's btn2 (No) closes it, and its btn1
		// (Yes) logs [Quit]. The host keeps reading commands after the quit, so the legal links
		// and the music and sound toggles still run.
		string o = Play.FromStart(data, @"click menu1/more
wait 2
key Escape down
key Escape up
key Escape down
key Escape up
show Notifications
click Notifications/btn2
click menu1/optionsBtn
click options/back
send Main Camera closeOptions
key Escape down
key Escape up
click Notifications/btn1
click options/legal
click eulaPanel/eulaLink
click eulaPanel/policyLink
click eulaPanel/termsLink
click eulaPanel/close
click options/music
click options/sound");
		Assert.Equal(3, Count(o, "Escape pressed"));
		Assert.Equal(1, Count(o, "[show] Notifications/title: Exit Game"));
		Assert.Contains("[show] Notifications/btn1/label: Yes\n[show] Notifications/btn2/label: No", o);
		Assert.Equal(1, Count(o, "[Quit]"));
		Assert.Matches(@"\[Quit\]\s+\[OpenURL\] \S+/mobileeula/\S+\s+\[OpenURL\] \S+/WEBPRIVACY/\S+\s+\[OpenURL\] \S+/WEBTERMS/", o);
		// The music toggle's label is printed as "music off" followed by "off". Both toggles are
		// saved as 0.
		Assert.Contains("music off\noff\n", o);
		Assert.Contains("music\t0\n", Play.Prefs(data));
		Assert.Contains("sound\t0\n", Play.Prefs(data));
		// A restart reads the saved off state, so a click turns each toggle back on.
		o = Play.FromStart(data, "click options/music\nclick options/sound");
		Assert.Contains("music on\non\n", o);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void LanguageCyclesThroughTheFiveLabelSets()
	{
		// Five language clicks, each followed by a full show.
		string o = Play.FromStart(Play.NewData(), "click options/language\nshow\nclick options/language\nshow\nclick options/language\nshow\nclick options/language\nshow\nclick options/language\nshow");
		string[][] sets = { new[] { "spielen", "Bestenlisten", "klingen" }, new[] { "jouer", "classements", "sonner" }, new[] { "giocare", "classifiche", "suono" },
			new[] { "jugar", "clasificaciones", "sonido" }, new[] { "play", "leaderboards", "sound" } };
		// Splitting on the play label leaves the text before the first show in piece 0. So there
		// are 6 pieces, and piece i + 1 holds label set i.
		string[] steps = o.Split("[show] menu1/play/label: ");
		Assert.Equal(6, steps.Length);
		for (int i = 0; i < 5; i++)
		{
			// The play label and its shadow are printed one after the other with the same word.
			Assert.StartsWith(sets[i][0] + "\n[show] menu1/play/labelShadow: " + sets[i][0] + "\n", steps[i + 1]);
			Assert.Contains("[show] menu2/leaderboards/label: " + sets[i][1] + "\n", steps[i + 1]);
			Assert.Contains("[show] options/sound/label: " + sets[i][2] + "\n", steps[i + 1]);
		}
	}

	[Fact]
	public void RatingAndTouchingMaxEachPay200Once()
	{
		string data = Play.NewData();
		// Rate and touch Max twice each. The store page opens both times, but each action pays 200
		// only once, 400 in all.
		string o = Play.FromStart(data, "click options/rate\nclick Max\nwait 3\nclick options/rate\nclick Max\nwait 3\nshow userMoney");
		Assert.Equal(2, Count(o, "[OpenURL] https://play.google.com/store/apps/details?id=com.zalrizo.maxawesome.android.rowgplay"));
		Assert.Contains("[show] userMoney: AWESOMES\n400\n", o);
		Assert.Contains("dollarsGot\t400", Play.Prefs(data));
		// A restart shows the saved 400 and prints no new +200.
		o = Play.FromStart(data, "show");
		Assert.Contains("[show] userMoney: AWESOMES\n400\n", o);
		Assert.DoesNotContain("+200", o);
	}

	[Fact]
	public void TheMenuTutorialStepsToTheStore()
	{
		// Jumps the tutorial to step 19 and clicks through. Text 29 is shown, and then the loader
		// scene brings the Menu back.
		string o = Play.FromStart(Play.NewData(), "send tutPanel playNext 19\nclick tutPanel\nshow tutPanel\nwait 1\nclick tutPanel\nwait 6");
		Assert.Contains("[show] tutPanel/text: " + LanguageModule.returnText(29), o);
		Assert.Matches(Regex.Escape(LanguageModule.returnText(29)) + @"\s+\[scene\] loader\s+\[scene\] Menu", o);
	}

	[Fact]
	public void TheUpdaterMergesTheShippedListByKeyWhenClvChanges()
	{
		string data = Play.NewData();
		string career = Path.Combine(data, "careerLevels.txt");
		// The saved list has player results on beach1 and a "gone" row that the shipped list
		// lacks.
		string saved = "<careerLevels>\n<level key=\"beach1\" fame=\"9\" id=\"level 1\" levelname=\"Old\" status=\"done\" course=\"beach\" highscore=\"5000\" bestcombo=\"7\" besttime=\"30\" timetrial=\"1\" alllandings=\"-1\" allcoins=\"1\" comboscore=\"-1\" timetobeat=\"40\" scoretobeat=\"0\" />\n"
			+ "<level key=\"gone\" fame=\"0\" id=\"level 9\" levelname=\"Gone\" status=\"done\" course=\"beach\" highscore=\"1\" />\n</careerLevels>\n";
		File.WriteAllText(career, saved);
		// When the saved clv is 0.1, the start leaves the file byte for byte as saved.
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "clv\t0.1\n");
		Play.FromStart(data, "");
		Assert.Equal(saved, File.ReadAllText(career));
		// When the saved clv is 0.05, the start merges by key. Highscore and other results are
		// kept, shipped fields such as fame and levelname are replaced, the unshipped row is
		// dropped and clv is saved as 0.1.
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "clv\t0.05\n");
		Play.FromStart(data, "");
		string merged = File.ReadAllText(career);
		Assert.Contains("key =\"beach1\" fame=\"0\" id=\"level 1\" levelname=\"First Ride\" status=\"done\" course=\"beach\" highscore=\"5000\" bestcombo=\"7\" besttime=\"30\" timetrial=\"1\" alllandings=\"-1\" allcoins=\"1\"", merged);
		Assert.Contains("key =\"beach2\" fame=\"1\" id=\"level 2\" levelname=\"Target Practice\" status=\"pending\" course=\"beach\" highscore=\"0\"", merged);
		Assert.DoesNotContain("gone", merged);
		Assert.Contains("clv\t0.1", Play.Prefs(data));
	}

	[Fact]
	public void TheFirstAwardTutorialAndItsBonusComeOnceAndOnlyOutsideTheMenu()
	{
		// Runs in this process without the host, so the engine's static state is reset and
		// GameData is set up again first.
		Engine.DataFolder = Play.NewData();
		PlayerPrefs.Reset();
		GameData.inited = 0;
		GameData.tutorialFlags = null;
		GameData.init();
		// Builds the object tree that money works with: the tutorial panel with a label child, its
		// step script with a continue object and collider, and a PointStars emitter that starts
		// off.
		GameObject tut = new GameObject("tut");
		UILabel text = new GameObject("text").AddComponent<UILabel>();
		text.transform.parent = tut.transform;
		playNextTut step = tut.AddComponent<playNextTut>();
		step.cont = new GameObject("continue");
		step.bigCollider = tut.AddComponent<BoxCollider>();
		ParticleEmitter stars = new GameObject("PointStars").AddComponent<ParticleEmitter>();
		stars.emit = false;
		money cash = new GameObject("money").AddComponent<money>();
		cash.tutPanel = tut;
		cash.tutScript = step;
		// Sends showtut once in the Menu and twice in levelHUB. The asserts show one payment and
		// step 19 with text 28, so it took effect only once, outside the Menu. The stars are
		// turned on and flag 13 is set.
		foreach (string scene in new[] { "Menu", "levelHUB", "levelHUB" })
		{
			Engine.SceneName = scene;
			cash.SendMessage("showtut");
		}
		Assert.Equal(LanguageModule.returnText(28), text.text);
		Assert.Equal(225, GameData.dollarsGot);
		Assert.Equal(19, step.id);
		Assert.True(stars.emit);
		Assert.Equal(1, GameData.tutorialFlags[13]);
		Assert.Equal(225, PlayerPrefs.GetInt("dollarsGot"));
	}
}
