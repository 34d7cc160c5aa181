// The career (jobs 6-11): the level list, a level played, its pick-ups and hazards, its finish, options and tutorials,
// played through the host as a player does; then the scoring rules they rest on.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from a fresh folder from Play.NewData and drives the game with a script of one
/// command per line; a later run on the same folder sees what the earlier run saved, which several
/// tests depend on.
/// </summary>
public class CareerTests
{
	// Menu → career → level 1 → start → the countdown's events.
	const string Level1 = "click play\nwait 2\nclick level 1\nwait 2\nclick start\nwait 1\nsend Counter blip\nsend Counter startRace\nwait 1\n";
	/// <summary>
	/// W pressed and released, then a tenth of a second's wait, puts the bike in the air, so the
	/// flip or trick that follows is done there.
	/// </summary>
	const string Jump = "key w down\nkey w up\nwait 0.1\n";

	/// <summary>
	/// Fails the test as soon as any exception text appears in the game's output. The device
	/// defaults to the keyboard, and the touch-button tests pass null instead.
	/// </summary>
	static string Run(string data, string commands, string device = Play.Keyboard)
	{
		string output = Play.FromStart(data, commands, null, device);
		Assert.DoesNotContain("Exception", output);
		return output;
	}
	/// <summary>
	/// The full System.IO name is needed because inside this class the simple name File refers to
	/// this method.
	/// </summary>
	static string File(string data, string name) { return System.IO.File.ReadAllText(Path.Combine(data, name)); }
	/// <summary>
	/// Rewrites PlayerPrefs.txt with one text replaced, so a test can change a saved value between
	/// runs. Entries are a name, a tab and a value (as in "activeTrick\t0"). A replace that finds
	/// nothing leaves the file unchanged.
	/// </summary>
	static void Pref(string data, string from, string to) { System.IO.File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), File(data, "PlayerPrefs.txt").Replace(from, to)); }
	/// <summary>
	/// Collects the x of every "Position:(x," in the output, parsed in invariant culture; for
	/// example "Position:(-240.5, 6" gives -240.5.
	/// </summary>
	static float[] Xs(string output) { return Regex.Matches(output, @"Position:\((-?[\d.]+),").Select(m => float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray(); }

	[Fact]
	public void CareerListShowsTheShippedLevelsLockedByFameAndOpensLevelOneWithItsObjectsAndTexts()
	{
		// Level 3 is clicked with no fame to bring up its lock notice: it needs 3 fame, the
		// profile shows 0, so the notice asks for 3 more objectives.
		string o = Run(Play.NewData(), "click play\nwait 2\nshow\nclick level 3\nwait 1\nshow Notifications\nclick level 1\nwait 2\nshow");
		Assert.Contains("[show] LevelSelect/Grid/level 1/texts/levelName: \"First Ride\"", o);
		Assert.Contains("[show] LevelSelect/Grid/level 1/texts/Score: [ffffff][FFE306]BEST SCORE[-] \n0", o);
		Assert.Contains("[show] LevelSelect/Grid/level 2/Fame: [ffff00]1", o);
		Assert.Contains("[show] LevelSelect/Grid/challenge 1/status: [ffffff]Locked", o);
		Assert.Contains("[show] LevelSelect/Grid/level 3/Fame: [ffff00]3", o);
		Assert.Contains("[show] profile/famePoints: 0", o);
		Assert.Contains("[show] Notifications/title: Fame Points Needed", o);
		Assert.Contains("Complete 3 more objectives to unlock this level.", o);
		Assert.Contains("[scene] levelHUB", o);
		Assert.Contains("[show] GUI/LevelStart/LevelID: \"First Ride\"", o);
		Assert.Contains("[show] GUI/LevelStart/Tip: [f3b202]TIP:[ffffff] Hold the gas to speed up and brake to slow down.", o);
		Assert.Contains("[show] GUI/LevelStart/TimeTrial: [ffffff]BEAT TIME: [ffff40]0:40", o);
		Assert.Contains("[show] GUI/LevelStart/CollectHelmets: [ffffff]collect [ffff40]5[ffffff] helmets", o);
		Assert.Contains("[show] GUI/HUD/Helmets: 0/5", o);
		Assert.Contains("[show] GUI/HUD/Targets: 0/1", o);
	}

	[Fact]
	public void TheBikeAnswersButtonsAndKeysFlipsScoreAndReplayStartsOver()
	{
		string data = Play.NewData();
		// The first half drives and flips with MainBody messages; after Replay the second half
		// does the same with keys (right for gas, a for the back flip).
		string o = Run(data, Level1 + "send MainBody OnGasPress\nwait 1\nsend MainBody OnGasRelease\nhit CheckPoint frame\n"
			+ Jump + "send MainBody OnFFlipPress\nwait 0.7\nsend MainBody OnFFlipRelease\nwait 0.5\nshow HUD/Combos\nwait 6\nshow HUD/Score_Text\n"
			+ "click Replay\nsend Counter startRace\nwait 0.5\nshow HUD\nkey right down\nwait 1\nkey right up\nhit CheckPoint frame\n"
			+ Jump + "key a down\nwait 0.7\nkey a up\nwait 0.5\nshow HUD/Combos");
		float[] x = Xs(o);
		// Each "hit CheckPoint frame" logs one position, so two hits give exactly two x values.
		Assert.Equal(2, x.Length);
		Assert.True(x[0] > -245, o);
		// Both checkpoint x values must lie within 2 units of each other, so driving by key goes
		// as far as driving by message.
		Assert.InRange(x[1], x[0] - 2, x[0] + 2);
		Assert.Contains("[show] GUI/HUD/Combos: 1x[0cfd17]FRONTFLIP[FFFFFF]x1000", o);
		// Shown only after the 6 s wait, and with a thousands separator.
		Assert.Contains("[show] GUI/HUD/Score_Text: 1,000", o);
		// The newline pins the whole value at 0, so the score really starts over after Replay and
		// is not just a longer number beginning with 0.
		Assert.Contains("[show] GUI/HUD/Score_Text: 0\n", o);
		Assert.Contains("[show] GUI/HUD/Combos: 1x[e65211]BACKFLIP[FFFFFF]x1000", o);
		Assert.Contains("frontflips\t1", File(data, "PlayerPrefs.txt"));
	}

	// A rider who owns No Hands: its tutorial at the gate, then the trick held in the air ("s" released is the keyboard's lift) scores.
	[Fact]
	public void AnOwnedBikerTrickIsTaughtAtTheGateThenScoresInTheAir()
	{
		string data = Play.NewData();
		// An empty run creates PlayerPrefs.txt with its defaults, which Pref then edits so the
		// selected trick is 2.
		Run(data, "");
		Pref(data, "activeTrick\t0", "activeTrick\t2");
		// Four tutorial clicks, 1.1 s apart, step through the gate's panel before the jump. Then e
		// is held as the trick while s is pressed and released in the air.
		string o = Run(data, Level1 + "wait 1\nshow TutPanel\n" + string.Concat(Enumerable.Repeat("click TutPanel\nwait 1.1\n", 4)) + "wait 1\n" + Jump
			+ "key e down\nwait 0.4\nkey s down\nkey s up\nwait 1\nkey e up\nshow HUD/Combos");
		Assert.Contains("[show] GUI/TutPanel/text: " + LanguageModule.returnText(21), o);
		Assert.Contains("[show] GUI/HUD/Combos: 1x[ffec00]NoHands[FFFFFF]x15000", o);
	}

	// A phone's touch buttons (the game's default controls): gas held drives; duck pressed and lifted jumps, and again in the air with a bought extra jump.
	[Fact]
	public void TouchButtonsDriveAndALiftedDuckJumpsTwiceWithABoughtExtraJump()
	{
		string data = Play.NewData();
		// An empty run creates the prefs; jumpCount is then raised from 1 to 2.
		Run(data, "", null);
		Pref(data, "jumpCount\t1", "jumpCount\t2");
		string duck = "press Button_D down\npress Button_D up\n";
		// The second duck comes 0.4 s after the first, while the bike is still in the air.
		string o = Run(data, Level1 + "press Button_Arrow_F down\nwait 1\npress Button_Arrow_F up\n" + duck + "wait 0.4\n" + duck + "wait 0.3\nhit CheckPoint frame", null);
		// The first position logged: group 1 is x and group 2 is y.
		Match at = Regex.Match(o, @"Position:\((-?[\d.]+), (-?[\d.]+)");
		Assert.True(float.Parse(at.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) > -245, o);
		// The y at the checkpoint must lie from 4 to 8.
		Assert.InRange(float.Parse(at.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture), 4f, 8f);
	}

	// Gas held on its touch button drives as far as the gas key; a flip held in the air, by key or button, turns the bike with no leveling against it.
	[Fact]
	public void TouchGasDrivesAsFarAsTheKeyAndAFlipHeldInTheAirTurnsTheBikeFreely()
	{
		// {0} is the control used for gas or jump, {1} the flip control; string.Format fills them
		// for the key run and the touch run.
		string gas = Level1 + "{0} down\nwait 2\n{0} up\nhit CheckPoint frame\n", flip = Level1 + "{0} down\n{0} up\nwait 0.1\n{1} down\nwait 0.5\nhit CheckPoint frame\n";
		// Both runs start from fresh folders, so equal x arrays mean the touch gas drives exactly
		// as far as the right key.
		Assert.Equal(Xs(Run(Play.NewData(), string.Format(gas, "key right"))), Xs(Run(Play.NewData(), string.Format(gas, "press Button_Arrow_F"), null)));
		foreach (string o in new[] { Run(Play.NewData(), string.Format(flip, "key w", "key d")), Run(Play.NewData(), string.Format(flip, "press Button_D", "press Button_F"), null) })
			Assert.InRange(float.Parse(Regex.Match(o, @"Rotation:\(([\d.]+),").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), 290f, 299f);
	}

	[Fact]
	public void AnOwnedWheelieScoresWithGasAndBackFlipHeldOnTheGround()
	{
		string data = Play.NewData();
		Run(data, "", null);
		// The prefs from the empty run are edited so the wheelie is owned.
		Pref(data, "canDoWheelie\t0", "canDoWheelie\t1");
		string o = Run(data, Level1 + "press Button_Arrow_F down\nwait 0.5\npress Button_B down\nwait 1\nshow HUD/Combos", null);
		// The count in front of the colour is left out, so only the wheelie's colour, name and
		// value x10 are checked.
		Assert.Contains("x[4edad9]WHEELIE[FFFFFF]x10", o);
	}

	[Fact]
	public void PickUpsCountAndADeathGoesBackToTheCheckpointWithItsScoreAndTime()
	{
		string data = Play.NewData();
		// The 4 s wait before the checkpoint lets the flip's 1000 reach the score, which the
		// checkpoint then logs as Score:1000.
		string o = Run(data, Level1 + Jump + "send MainBody OnFFlipPress\nwait 0.7\nsend MainBody OnFFlipRelease\nwait 4\nhit CheckPoint frame\n"
			+ "hit Coin/object max_Neck\nhit Coin/object#2 max_Neck\nhit Target/object max_Neck\nhit Dollar/object max_Neck\nshow HUD\n"
			+ "hit max_Neck Spikes/object\nwait 6\nshow HUD\nhit Coin/object max_Neck\nshow HUD/Helmets\nclick Replay\nshow HUD");
		Assert.Contains("Score:1000", o);
		Assert.Contains("[show] GUI/HUD/Helmets: 2/5\n[show] GUI/HUD/Targets: 1/1", o);
		// The text after the first "Targets: 1/1" (12 characters long), that is, from the death
		// onward.
		string back = o.Substring(o.IndexOf("Targets: 1/1") + 12);
		Assert.Contains("[show] GUI/HUD/Score_Text: 1000\n", back);
		// After the death the helmets go back to 0, but the target taken stays counted.
		Assert.Contains("[show] GUI/HUD/Helmets: 0/5\n[show] GUI/HUD/Targets: 1/1", back);
		// atCheckpoint is the whole seconds of the "Time:" logged at the checkpoint; after is the
		// seconds on the HUD timer once the bike is back. For example, Time:5.3 and 0:06 give 5
		// and 6, which passes because 6 lies from 5 to 7.
		int atCheckpoint = int.Parse(Regex.Match(o, @"Time:(\d+)\.").Groups[1].Value), after = int.Parse(Regex.Match(back, @"Timer: \[ffffff\]0:(\d+)").Groups[1].Value);
		Assert.InRange(after, atCheckpoint, atCheckpoint + 2);
		Assert.Contains("[show] GUI/HUD/Helmets: 1/5\n", back);
		// The output is cut just after its last "Targets: 0/1", and it must end with helmets and
		// targets both at zero, as shown after Replay.
		Assert.EndsWith("[show] GUI/HUD/Helmets: 0/5\n[show] GUI/HUD/Targets: 0/1", o.Substring(0, o.LastIndexOf("Targets: 0/1") + 12));
		// The death is counted in the saved stats.
		Assert.Contains("timesDied\t1", File(data, "PlayerPrefs.txt"));
	}

	[Fact]
	public void LevelOneFinishedIsSavedAndAfterARestartTheListShowsItAndTheChallengeIsWon()
	{
		string data = Play.NewData();
		// A coin and a dollar are taken, then a checkpoint, a front flip and a death; the finish
		// line is crossed 6 s later.
		string first = Run(data, Level1 + "hit Coin/object max_Neck\nhit Dollar/object max_Neck\nhit CheckPoint frame\n" + Jump
			+ "send MainBody OnFFlipPress\nwait 0.7\nsend MainBody OnFFlipRelease\nwait 1\nhit max_Neck Spikes/object\nwait 6\n"
			+ "hit FinishLine/object max_Neck\nwait 10\nshow\nclick Next\nwait 2\nshow LevelStart/LevelID");
		Assert.Contains("[show] GUI/FinishPanel/TimeToBeat: [00ff00]0:40", first);
		Assert.Contains("[show] GUI/FinishPanel/HelmetsCollected: [ff7200]1/5", first);
		Assert.Contains("[show] GUI/FinishPanel/NewBestScore: New best score!", first);
		Assert.Contains("[show] GUI/MoneyPanel/Awesomes: 76", first);
		Assert.Contains("[show] GUI/LevelStart/LevelID: \"Target Practice\"", first);
		string row = File(data, "careerLevels.txt").Split('\n')[1], best = Regex.Match(row, "highscore=\"([^\"]+)\"").Groups[1].Value;
		Assert.Contains("status=\"completed\"", row);
		Assert.Contains("timetrial=\"1\" alllandings=\"-1\" allcoins=\"0\"", row);
		Assert.NotEqual("0", best);
		Assert.Contains("fame\t2", File(data, "PlayerPrefs.txt"));

		// Second run on the same folder: the list is built from the saved files, then challenge 1
		// is played straight to the finish.
		string second = Run(data, "click play\nwait 2\nshow\nclick challenge 1\nwait 2\nclick start\nwait 1\nsend Counter startRace\nwait 1\n"
			+ "hit FinishLine/object max_Neck\nwait 12\nclick Menu\nwait 1");
		Assert.Contains("[show] profile/famePoints: 2", second);
		Assert.Contains("[show] LevelSelect/Grid/level 2/texts/levelName: \"Target Practice\"", second);
		// Challenge 1, shown as Locked in a fresh game, now shows go where a fame number would be.
		Assert.Contains("[show] LevelSelect/Grid/challenge 1/Fame: [ffff00]go", second);
		Assert.Contains("[show] LevelSelect/Grid/level 1/texts/Score: [ffffff][FFE306]BEST SCORE[-] \n" + best + "\n", second);
		// Only the part after the last loader scene is searched, so Menu must be the scene reached
		// after the click.
		Assert.Contains("[scene] Menu", second.Substring(second.LastIndexOf("[scene] loader")));
		string[] rows = File(data, "careerLevels.txt").Split('\n');
		Assert.Contains("status=\"completed\"", rows[1]);
		Assert.Contains("id=\"challenge 1\" levelname=\"Beat the Board\" status=\"completed\"", rows[3]);
		Assert.Contains("ch1Complete\t1", File(data, "PlayerPrefs.txt"));
	}

	[Fact]
	public void OptionsPauseAndResumeAndTheirTogglesAreKept()
	{
		string data = Play.NewData();
		// Options are opened 1 s into the race and kept open 5 s; music, sound and the trick
		// toggle are switched, control buttons are clicked, and options are closed.
		string o = Run(data, Level1 + "click optionsButton\nwait 5\nclick Music\nclick Sound\nclick ToggleTrick\nshow OptionsPanel\n"
			+ "click Button_Accel\nclick Button_F\nclick Button_Accel\nclick Button_Arrow_F\nclick optionsButton\nwait 2\nshow HUD/Timer\nwait 1\nshow HUD/Timer");
		Assert.Contains("[show] GUI/OptionsPanel/ToggleTrick/Trick: [cccccc]Disabled", o);
		// The host logs any click on an object that is not active.
		Assert.Contains("[host] no active object Button_F", o);
		Assert.Contains("[host] no active object Button_Arrow_F", o);
		string[] timer = Regex.Matches(o, @"Timer: \[ffffff\]0:0(\d)").Select(m => m.Groups[1].Value).ToArray();
		// Only the readings 0:01 then 0:02 are allowed, so the 5 s spent in options never reach
		// the timer.
		Assert.Equal(new[] { "1", "2" }, timer);
		string prefs = File(data, "PlayerPrefs.txt");
		Assert.Contains("music\t0", prefs);
		Assert.Contains("sound\t0", prefs);
	}

	[Fact]
	public void TutorialsStepThroughTheirTextsAndAreNotShownAgain()
	{
		string data = Play.NewData();
		string steps = string.Concat(Enumerable.Repeat("click TutPanel\nwait 1.1\nshow TutPanel\n", 4));
		// Options open the first tutorial, four clicks step through it, and Button_Lock is clicked
		// twice; then the duck and flip hints are triggered and answered.
		string o = Run(data, Level1 + "click optionsButton\nshow TutPanel\n" + steps + "click Button_Lock\nshow TutPanel\nclick Button_Lock\nshow TutPanel\n"
			+ "click optionsButton\nwait 2\nhit DuckTut frame\nshow HoldToDuck\nkey w down\nkey w up\nshow HoldToDuck\nhit FlipTut frame\nshow HoldToFlip\n"
			+ "send MainBody OnFFlipPress\nshow HoldToFlip");
		foreach (int id in new[] { 14, 15, 16, 17, 30, 31, 32 })
			Assert.Contains("[show] GUI/TutPanel/text: " + LanguageModule.returnText(id), o);
		// Single: the duck hint shows once, and is gone when shown again after the jump.
		Assert.Single(Regex.Matches(o, "HoldToDuck/text: Hold DUCK"));
		Assert.Single(Regex.Matches(o, "HoldToFlip/text: Hold FLIP"));
		// After the run the tenth and fifteenth flags are set.
		Assert.Contains("tutorialFlags\t0|0|0|0|0|0|0|0|0|1|0|0|0|0|1|", File(data, "PlayerPrefs.txt"));
		// A new run on the same folder opens options again and no tutorial text is shown.
		Assert.DoesNotContain("TutPanel/text", Run(data, Level1 + "click optionsButton\nshow TutPanel"));
	}

	// The rules: flips in one air join into doubles and mixes (a flip joins one entry only), repeats count up, a death drops the combo, the sum is the score.
	[Fact]
	public void CombosJoinFlipsCountRepeatsAndSumIntoTheScore()
	{
		// GameData is static and outlives this test, so sm is set here and left at 1.1 at the end.
		GameData.sm = 1;
		scoreCount s = new GameObject("score").AddComponent<scoreCount>();
		s.comboTxt = new GameObject("combo").AddComponent<UILabel>();
		s.scoreTxt = new GameObject("Score_Text").AddComponent<UILabel>();
		s.scoreTxt.text = "0";
		s.addTrick("FRONTFLIP", 1000);
		s.addTrick("FRONTFLIP", 1000);
		// Two front flips in one air join into one DOUBLE FRONTFLIP entry worth 2500.
		Assert.Contains("1xDOUBLE FRONTFLIP[FFFFFF]x2500", s.comboTxt.text);
		s.addTrick("BACKFLIP", 1000);
		// A back flip joins that entry into one mixed entry worth 8000.
		Assert.Contains("1x[FF0000]UDIDWHAT?[FFFFFF]x8000", s.comboTxt.text);
		// Ends the air, so the helmets that follow make an entry of their own.
		s.breakAirCombo();
		s.addTrick("HELMETS", 500);
		s.addTrick("HELMETS", 500);
		// The same name repeated raises the count to 2 and keeps 500.
		Assert.Contains("2xHELMETS[FFFFFF]x500", s.comboTxt.text);
		s.sumCombosScore();
		// 8000 + 2 × 500 = 9000, and summing empties the list.
		Assert.Equal(9000, s.realScore);
		Assert.Empty(s.comboList);
		s.kill();
		s.addTrick("TARGETS", 5000);
		s.sumCombosScore();
		// While killed, the 5000 added is dropped, and the score stays 9000.
		Assert.Equal(9000, s.realScore);
		s.unKill();
		GameData.sm = 2;
		s.addTrick("TARGETS", 5000);
		s.sumCombosScore();
		// After unKill and with sm at 2, the same 5000 TARGETS moves the score from 9000 to 19000.
		Assert.Equal(19000, s.realScore);
		s.comboList = new System.Collections.Generic.List<trick> { new trick { name = "DOUBLE FRONTFLIP", quantity = 1 }, new trick { name = "BACKFLIP", quantity = 1 } };
		s.addTrick("FRONTFLIP", 1000);
		// The new front flip joins only the DOUBLE FRONTFLIP entry, turning it into DANCE OF DEATH
		// at the end; BACKFLIP stays first, untouched.
		Assert.Equal(new[] { "BACKFLIP", "DANCE OF DEATH" }, s.comboList.Select(t => t.name));
		GameData.sm = 1.1f;
	}
}
