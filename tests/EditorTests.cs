// The level editor and custom levels (jobs 15-19), played through the host as a player does.
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class EditorTests
{
	/// <summary>
	/// From the main menu into the editor, with a second for it to open.
	/// </summary>
	const string Editor = "click menu2/editor\nwait 1\n";
	// A palette item tapped, then the new object (at the camera, mid-screen) picked and dragged dx,dy pixels; 120 px = 8.03 units.
	static string Place(string item, int dx, int dy) { return "click Palette/" + item + "\n" + Drag(480, 320, dx, dy); }
	/// <summary>
	/// Pointer down, one drag step straight to the end point, then up there; Drag(480, 400, 60, 0)
	/// ends at 540, 400.
	/// </summary>
	static string Drag(int x, int y, int dx, int dy) { return $"pointer {x} {y} down\npointer {x + dx} {y + dy} drag\npointer {x + dx} {y + dy} up\n"; }
	/// <summary>
	/// The name is typed into LevelName in the options panel, then saved, and the panel is closed
	/// again.
	/// </summary>
	static string Save(string name) { return "click OptionsToggle\ntype LevelName " + name + "\nclick save\nwait 0.5\nclick OptionsToggle\n"; }
	/// <summary>
	/// Leaves through main and opens an empty stage, so the next Place starts a second level.
	/// </summary>
	const string New = "click OptionsToggle\nclick main\nwait 1\nclick newStage\n";
	// In levelHUB: start, the countdown's end, the finish line crossed, the score counted.
	const string Ride = "wait 2\nclick LevelStart/start\nwait 1\nsend Counter startRace\nwait 1\nhit FinishLine/object max_Neck\nwait 5\n";

	/// <summary>
	/// The child elements of the root of an XML file in the data folder, one per saved row or
	/// object.
	/// </summary>
	static XElement[] Rows(string data, string file) { return XDocument.Parse(File.ReadAllText(Path.Combine(data, file))).Root.Elements().ToArray(); }
	static XElement[] Objects(string data, string level, string type) { return Rows(data, level + ".txt").Where(o => (string)o.Attribute("type") == type).ToArray(); }
	static float F(XElement e, string a) { return float.Parse((string)e.Attribute(a), CultureInfo.InvariantCulture); }
	/// <summary>
	/// Accepts a value within 0.01 either way.
	/// </summary>
	static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.01f, expected + 0.01f); }

	[Fact]
	public void BuildAStageMoveRotateDuplicateDeleteUndoDropAndTestDrive()
	{
		string data = Play.NewData();
		string o = Play.FromStart(data, Editor + "click newStage\n"
			+ Place("Coin", 120, 0) + "click rotateRight\n"
			+ Place("Target", 0, 80) + "click rrotateLeft\n" + Drag(480, 400, 60, 0) + "click undo\n"
			+ Place("Spikes", -120, 0) + "click duplicate\nclick delete\n"
			+ Place("Dollar", 0, -80) + "click drop\nwait 1\n"
			+ "click right\nclick zoom\nshow zoom\nclick test\nkey right down\nwait 1\nkey right up\nclick GameInterface/edit\n" + Save("built"));
		Assert.Contains("[show] EditCamera/zoom: 1:2", o);
		XElement coin = Objects(data, "built", "Coin").Single(), target = Objects(data, "built", "Target").Single(), spikes = Objects(data, "built", "Spikes").Single();
		// 120 px right is 8.0325 units, so the coin moves from the camera's x of -270 (where the
		// undragged target stays) to -261.9675.
		Near(-261.9675f, F(coin, "x"));
		Near(45, F(coin, "ry"));
		Near(-270, F(target, "x"));
		// 80 px up the screen is 80 × 8.0325 / 120 = 5.355 units, giving 15 + 5.355 = 20.355.
		Near(20.355f, F(target, "y"));
		// rrotateLeft gives 315. The drag at 480, 400 that follows is undone, so the x stays -270.
		Near(315, F(target, "ry"));
		// Exactly one Spikes is left after duplicate then delete. Its x is above -278.03, while
		// the drag alone would give -278.0325, and its y is 15.
		Assert.True(F(spikes, "x") > -278.03f && F(spikes, "y") == 15);
		// The drag alone would put the dollar at 15 - 5.355 = 9.645; after drop it must lie lower
		// than that.
		Assert.True(F(Objects(data, "built", "Dollar").Single(), "y") < 15 - 5.36f);
		Near(-261.9675f + 70, F(Objects(data, "built", "FinishLine").Single(), "x"));
		Assert.DoesNotContain("Exception", o);
	}

	// The editor's exit loads "menu": the Menu knows itself by its own name, so touching Max pays the Menu's 200, not a level's first award.
	[Fact]
	public void TouchingMaxAfterLeavingTheEditorPaysTheMenusAward()
	{
		string o = Play.FromStart(Play.NewData(), Editor + "click OptionsToggle\nclick exit\nwait 2\nclick Max\nwait 3\nshow userMoney");
		// 200 Awesomes shown after touching Max.
		Assert.Contains("[show] userMoney: AWESOMES\n200\n", o);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void SaveListsTheLevelOnceReopensItWhereItWasAndRefusesANameOutsideTheFolder()
	{
		string data = Play.NewData();
		// "first" is saved twice in a row, then a new stage with Spikes is saved as "second".
		string o = Play.FromStart(data, Editor + "click newStage\n" + Place("Coin", 120, 0) + Place("Target", 0, 80) + Save("first") + Save("first")
			+ New + Place("Spikes", 0, 0) + Save("second") + "show Messenger");
		Assert.Contains("[show] Messenger/text: Level Saved", o);
		// The list holds "first" once despite the two saves.
		Assert.Equal(new[] { "first", "second" }, Rows(data, "customLevels.txt").Select(r => (string)r.Attribute("id")));
		Assert.All(Rows(data, "customLevels.txt"), r => Assert.Equal("user", (string)r.Attribute("owner")));
		string[] Placed() { return Rows(data, "first.txt").Select(r => r.Attribute("type") + " " + F(r, "x").ToString("0.00") + " " + F(r, "y").ToString("0.00")).ToArray(); }
		string[] saved = Placed();
		// Three rows are saved though two objects were placed; the first test also finds a
		// FinishLine row in a saved stage.
		Assert.Equal(3, saved.Length);

		// The level is reopened from the editor list and saved under its own name, then under
		// "../x".
		o = Play.FromStart(data, Editor + "click editStages\nclick LevelsList/userItem(Clone)/info/edit\nwait 1\n" + Save("first") + Save("../x") + "show Messenger");
		// Reopening and saving again leaves every object at the same type and position, to two
		// decimals.
		Assert.Equal(saved, Placed());
		Assert.Equal(2, Rows(data, "customLevels.txt").Length);
		Assert.Contains("[show] Messenger/text: Invalid level name.", o);
		// "../x" would land beside the data folder; no such file may exist there.
		Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(data), "x.txt")));
	}

	// A dollar already taken (vis False, as a play saves it) stays taken when the level is opened in the editor and saved again.
	[Fact]
	public void SavingAgainKeepsATakenDollarHidden()
	{
		string data = Play.NewData();
		// A level written by hand with a dollar already taken (vis False), and its row in the
		// custom list.
		File.WriteAllText(Path.Combine(data, "mine.txt"), "<level>\n<object type=\"Dollar\" vis=\"False\" x=\"-250\" y=\"4\" z=\"0\" rx=\"0\" ry=\"0\" rz=\"0\"/>\n</level>\n");
		File.WriteAllText(Path.Combine(data, "customLevels.txt"), "<customLevels>\n<level id=\"mine\" levelname=\"mine\" uid=\"\" owner=\"user\" course=\"beach\" fame=\"0\" highscore=\"0\" bestcombo=\"0\" besttime=\"180\" timetrial=\"0\" alllandings=\"0\" allcoins=\"0\" comboscore=\"0\" timetobeat=\"60\" scoretobeat=\"50000\" dollarsall=\"0\" dollarsgot=\"0\" />\n</customLevels>\n");
		string o = Play.FromStart(data, Editor + "click editStages\nclick LevelsList/userItem(Clone)/info/edit\nwait 1\n" + Save("mine"));
		Assert.Equal("False", (string)Objects(data, "mine", "Dollar").Single().Attribute("vis"));
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void ShareUploadsTheLevelShowsItsIdAndKeepsItInTheRow()
	{
		// The disposal at the end of the test stops the server.
		using var server = new Play.Server();
		string data = Play.NewData();
		string o = Play.FromStart(data, Editor + "click newStage\n" + Place("Coin", 120, 0) + Save("mine") + "click OptionsToggle\nclick main\nwait 1\nclick editStages\n"
			+ "click LevelsList/userItem(Clone)/share\nwait 1\nclick LevelsList/userItem(Clone)/send\nshow LevelsList\nclick LevelsList/userItem(Clone)/info/edit\nwait 1\n" + Save("mine"), server);
		// With an empty levels.json the server starts at n = 1 and gives "LV" + "0001".
		Assert.Contains("The id of the level is [#fabe29]LV0001[#ffffff]", o);
		// The second send shows Try Again.
		Assert.Contains("/send: Try Again", o);
		// The uid given on share stays in the row after the level is reopened and saved.
		Assert.Equal("LV0001", (string)Rows(data, "customLevels.txt").Single().Attribute("uid"));
		// levels.json holds the level text as a JSON string, so its quotes are stored as \".
		Assert.Contains("type=\\\"Coin\\\"", File.ReadAllText(Path.Combine(server.Data, "levels.json")));
	}

	[Fact]
	public void PlayAPickFromTheEditorListToTheFinishAndBothLevelsStayListed()
	{
		string data = Play.NewData();
		string o = Play.FromStart(data, Editor + "click newStage\n" + Place("Coin", 120, 0) + Save("alpha") + New + Place("Target", 0, 80) + Save("beta")
			+ "click OptionsToggle\nclick main\nwait 1\nclick editStages\nclick LevelsList/userItem(Clone)/play\n" + Ride
			+ "click FinishPanel/Menu\nwait 2\n" + Editor + "show LevelsList");
		// Counts the Share buttons: one for each of the two levels.
		Assert.Equal(2, o.Split("userItem(Clone)/share: Share").Length - 1);
		XElement[] rows = Rows(data, "customLevels.txt");
		Assert.Equal(new[] { "alpha", "beta" }, rows.Select(r => (string)r.Attribute("id")));
		Assert.All(rows, r => Assert.Equal("user", (string)r.Attribute("owner")));
		// Only alpha, the level that was played, gets a best time under the 180 it started with.
		Assert.True(F(rows[0], "besttime") < 180 && F(rows[1], "besttime") == 180);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void APlayFromTheMenuListKeepsTheRowsIdOwnerAndDollars()
	{
		string data = Play.NewData();
		File.WriteAllText(Path.Combine(data, "mine.txt"), "<level>\n<object type=\"FinishLine\" x=\"-200\" y=\"0\" z=\"0\" rx=\"0\" ry=\"90\" rz=\"0\"/>\n</level>\n");
		// A row with a uid and dollar counts already set, for a level holding only a finish line.
		File.WriteAllText(Path.Combine(data, "customLevels.txt"), "<customLevels>\n<level id=\"mine\" levelname=\"mine\" uid=\"LV0042\" owner=\"user\" course=\"beach\" fame=\"0\" highscore=\"0\" bestcombo=\"0\" besttime=\"180\" timetrial=\"0\" alllandings=\"0\" allcoins=\"0\" comboscore=\"0\" timetobeat=\"60\" scoretobeat=\"50000\" dollarsall=\"3\" dollarsgot=\"1\" />\n</customLevels>\n");
		string o = Play.FromStart(data, "click customLevels\nclick customLevelsList/levelItem(Clone)/play\n" + Ride);
		XElement row = Rows(data, "customLevels.txt").Single();
		// The play keeps the row's id, uid, owner and both dollar counts.
		Assert.Equal(new[] { "mine", "LV0042", "user", "3", "1" }, new[] { "id", "uid", "owner", "dollarsall", "dollarsgot" }.Select(a => (string)row.Attribute(a)));
		Assert.True(F(row, "besttime") < 180);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void DownloadByIdStoresTheLevelAndItsRowAndAnUnknownIdShowsTheError()
	{
		using var server = new Play.Server();
		// Three levels preset on the server, one of them under the id "../EVIL".
		File.WriteAllText(Path.Combine(server.Data, "levels.json"), "{\"LV0001\": \"<level>\\n<object type=\\\"Coin\\\" x=\\\"-250\\\" y=\\\"2\\\" z=\\\"0\\\" rx=\\\"0\\\" ry=\\\"0\\\" rz=\\\"0\\\"/>\\n</level>\", \"LV0002\": \"<level>\\n</level>\", \"../EVIL\": \"<level></level>\"}");
		string data = Play.NewData();
		string Get(string id) { return "type levelIdField " + id + "\nclick download\nwait 1\nshow customTut\n"; }
		// lv0001 in lower case is found because the server upper-cases the id; LV0001 is then
		// asked for again.
		string o = Play.FromStart(data, "click customLevels\n" + Get("lv0001") + Get("LV0002") + Get("LV0001") + "show customLevelsList", server);
		Assert.Contains("[show] customTut/text: Level downloaded!", o);
		// Fetching LV0001 twice still leaves a single row for it.
		Assert.Equal(new[] { "LV0001", "LV0002" }, Rows(data, "customLevels.txt").Select(r => (string)r.Attribute("uid")));
		Assert.Equal(-250f, F(Objects(data, "LV0001", "Coin").Single(), "x"));
		Assert.Equal(2, o.Split("levelItem(Clone)/play: Play").Length - 1);
		// The list as saved, to compare after the failed downloads.
		string list = File.ReadAllText(Path.Combine(data, "customLevels.txt"));

		o = Play.FromStart(data, "click customLevels\n" + Get("LV0009") + Get("../evil") + "show customLevelsList\n" + Editor + "show LevelsList", server);
		// The server's own error text is shown as is.
		Assert.Contains("[show] customTut/text: ERROR: no level with id LV0009", o);
		// The message shows the id upper-cased, so the check comes after upper-casing.
		Assert.Contains("invalid level id:../EVIL", o);
		// Neither failed download changes the list.
		Assert.Equal(list, File.ReadAllText(Path.Combine(data, "customLevels.txt")));
		// Only the two levels downloaded exist as files.
		Assert.Equal(new[] { "LV0001.txt", "LV0002.txt" }, Directory.GetFiles(data, "LV*").Select(Path.GetFileName).OrderBy(f => f));
		Assert.Equal(2, o.Split("levelItem(Clone)/play: Play").Length - 1);
		// Downloaded levels are not listed in the editor's own list.
		Assert.DoesNotContain("userItem(Clone)", o);
	}

	[Fact]
	public void ThePaletteHoldsTheOwnedPacksAlsoForAReturningPlayer()
	{
		string data = Play.NewData();
		string o = Play.FromStart(data, Editor + "click Palette/boxes");
		// The boxes pack is not owned in a fresh game, so its palette button is inactive.
		Assert.Contains("[host] no active object Palette/boxes", o);
		Assert.Contains("editorItemsState\t1|0|0|0|0", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
		// The second flag is set for the next run, standing for a returning player who owns the
		// second pack.
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")).Replace("editorItemsState\t1|0|0|0|0", "editorItemsState\t1|1|0|0|0"));
		o = Play.FromStart(data, Editor + "click newStage\nclick Palette/Target\nclick Palette/boxes\nclick test\nwait 1\nclick GameInterface/edit");
		// "activating" must appear exactly 3 times in the output.
		Assert.Equal(3, o.Split("activating").Length - 1);
		Assert.Contains("\nTarget\n", o);
		Assert.DoesNotContain("no active object", o);
		Assert.DoesNotContain("Exception", o);
	}
}
