// The store (jobs 12-14), played through the host from the start on a device's saved game with awesomes in it.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// Opens the store from the menu and waits 2 seconds for its lists.
	/// </summary>
	const string Open = "click menu1/storeBtn\nwait 2\n";
	/// <summary>
	/// The buy button of one money pack in the money list.
	/// </summary>
	const string Afew = "moneyList/grid/com.zalrizo.maxawesome.android.rowgplay.afew/buy_btn";

	// A device that has played once and has this many awesomes saved.
	static string Saved(int awesomes)
	{
		string data = Play.NewData();
		// One start creates the prefs file. Its dollarsGot line is then overwritten, and (?m)
		// makes ^ and $ match each line.
		Play.FromStart(data, "");
		string file = Path.Combine(data, "PlayerPrefs.txt");
		File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), @"(?m)^dollarsGot\t.*$", "dollarsGot\t" + awesomes));
		return data;
	}

	/// <summary>
	/// Returns the value on the key's line. If the key is missing, it returns an empty string.
	/// </summary>
	static string Pref(string data, string key) { return Regex.Match(File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")), "(?m)^" + key + "\t(.*)$").Groups[1].Value; }

	[Fact]
	public void GearIsBoughtPreviewedAndEquippedOneOfEachKindAndWornAfterARestart()
	{
		string data = Saved(3000);
		// Previews helmet 3 and uniform 11, then buys and equips helmet 1, uniform 11, bike 21 and
		// helmet 2. Helmet 9 is too expensive, and its alert is then shown.
		string o = Play.FromStart(data, Open + @"click helmetList/grid/3
click helmetList/grid/1/buy_btn
click helmetList/grid/1/equip_btn
click uniBtn
click uniList/grid/11
click uniList/grid/11/buy_btn
click uniList/grid/11/equip_btn
click bikeBtn
click bikeList/grid/21/buy_btn
click bikeList/grid/21/equip_btn
click helmetBtn
click helmetList/grid/2/buy_btn
click helmetList/grid/2/equip_btn
click helmetList/grid/9/buy_btn
show Notifications
show storePanel/cash");
		Assert.Contains("11\nitems/uniPizza\n", o);
		Assert.Contains("[show] Notifications/text: You need 5700 more Awesomes to buy this equipment.", o);
		Assert.Contains("[show] storePanel/cash: 800\n", o);
		Assert.Equal("800", Pref(data, "dollarsGot"));
		// 0 means not owned, 1 owned and 2 worn. Helmet 2 replaced helmet 1, which falls back to
		// 1, as did the default items at 0, 10 and 20.
		Assert.Equal("1|1|2|0|0|0|0|0|0|0|1|2|0|0|0|0|0|0|0|0|1|2|0|0|0|0|0|0|0|0|0", Pref(data, "itemState"));
		Assert.Equal("2 11 21", Pref(data, "helmet") + " " + Pref(data, "uniform") + " " + Pref(data, "bike"));
		// After a restart, the labels show the same owned and worn items.
		o += Play.FromStart(data, Open + "show helmetList\nclick bikeBtn\nshow bikeList");
		Assert.Contains("helmetList/grid/1/equip_btn/label: EQUIP\n", o);
		Assert.Contains("helmetList/grid/2/equip_btn/label: EQUIPPED\n", o);
		Assert.Contains("helmetList/grid/3/buy_btn/label: BUY\n", o);
		Assert.Contains("bikeList/grid/20/equip_btn/label: EQUIP\n", o);
		Assert.Contains("bikeList/grid/21/equip_btn/label: EQUIPPED\n", o);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void TricksAreBoughtAndTheirEffectsKeptForPlay()
	{
		// The 26000 awesomes are spent down to exactly 0.
		string data = Saved(26000);
		string o = Play.FromStart(data, Open + @"click tricksBtn
click trickList/grid/2/buy_btn
click trickList/grid/2/equip_btn
click trickList/grid/3/buy_btn
click trickList/grid/3/buy_btn
click trickList/grid/5/buy_btn
click trickList/grid/7/buy_btn
click trickList/grid/9/buy_btn
show trickList");
		Assert.Contains("trickList/grid/2/equip_btn/label: active\n", o);
		Assert.Contains("trickList/grid/3/buy_btn/label: passive\n", o);
		Assert.Contains("trickList/grid/1/equip_btn/label: EQUIP\n", o);
		Assert.Equal("0", Pref(data, "dollarsGot"));
		Assert.Equal("2 1 2 2 2", Pref(data, "activeTrick") + " " + Pref(data, "canDoWheelie") + " " + Pref(data, "jumpCount") + " " + Pref(data, "doubleControl") + " " + Pref(data, "doubleFlip"));
		// After a restart, the level HUD's trick button shows the trick equipped in the store.
		o += Play.FromStart(data, "click menu1/play\nwait 3\nclick Grid/level 1\nwait 2\nshow Button_Trick");
		Assert.Contains("Button_Trick/TrickText: [ffff00]NoHands\n", o);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void MoneyBuySaysNoInternetWithoutTheServerAndCreditsNothingWithIt()
	{
		string data = Saved(3000);
		// Without a server, the buy button reads "No Internet". After 4 seconds it returns to
		// "Buy".
		string o = Play.FromStart(data, Open + "click moneyBtn\nshow moneyList\nclick " + Afew + "\nshow " + Afew + "\nwait 4\nshow " + Afew);
		Assert.Contains("rowgplay.afew/price: 0.99\n", o);
		Assert.Contains("Failed to connect to internet\n[show] storePanel/" + Afew + "/label: No Internet\n", o);
		Assert.Contains("label: Buy\n", o);
		using (Play.Server server = new Play.Server())
			o = Play.FromStart(data, Open + "click moneyBtn\nclick " + Afew + "\nshow " + Afew + "\nwait 1\nshow " + Afew + "\nwait 4\nshow " + Afew, server);
		Assert.Contains("Connected to internet\n[Billing] purchase com.zalrizo.maxawesome.android.rowgplay.afew: unpaid\nError:unpaid\n[show] storePanel/" + Afew + "/label: Failed\n", o);
		Assert.Contains("label: Buy\n", o);
		Assert.Equal("3000 0 0", Pref(data, "dollarsGot") + " " + Pref(data, "adsfree") + " " + Pref(data, "unlockedAll"));
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void PriceCheckTakesTheExactPriceAndAlertsTheShortfallForGearAndTricks()
	{
		string data = Saved(300);
		// 300 buys helmet 1 at exactly its price, leaving 0. With 0 left, a shortfall of 1000
		// means helmet 2 costs 1000, and a shortfall of 2000 means trick 2 costs 2000.
		string o = Play.FromStart(data, Open + "click helmetList/grid/1/buy_btn\nshow storePanel/cash\nclick helmetList/grid/2/buy_btn\nshow Notifications/text\nclick tricksBtn\nclick trickList/grid/2/buy_btn\nshow Notifications/text");
		Assert.Contains("[show] storePanel/cash: 0\n", o);
		Assert.Contains("You need 1000 more Awesomes", o);
		Assert.Contains("You need 2000 more Awesomes", o);
		Assert.Equal("0", Pref(data, "dollarsGot"));
		// Helmet 1 is owned but not worn, because buying does not equip it.
		Assert.StartsWith("2|1|0|", Pref(data, "itemState"));
		Assert.StartsWith("0|2|0|", Pref(data, "trickItemState"));
	}

	[Fact]
	public void EquipFreesTheItemWornBeforeAndAnOwnedJumpIsNotPaidTwice()
	{
		string data = Saved(12000);
		// Equips helmet 1 and then the default helmet 0, and buys and equips jump tricks 5, 2 and
		// 4. The asserts show 700 left of the 12000 awesomes.
		string o = Play.FromStart(data, Open + @"click helmetList/grid/3
click helmetList/grid/1/buy_btn
click helmetList/grid/1/equip_btn
click helmetList/grid/0/equip_btn
click tricksBtn
click trickList/grid/5/buy_btn
click trickList/grid/1/equip_btn
click trickList/grid/5/equip_btn
click trickList/grid/2/buy_btn
click trickList/grid/2/equip_btn
click trickList/grid/4/buy_btn
click trickList/grid/4/equip_btn
show trickList/grid/2
show storePanel/cash");
		// Equipping helmet 0 freed helmet 1 back to owned.
		Assert.StartsWith("2|1|0|", Pref(data, "itemState"));
		Assert.Equal("0", Pref(data, "helmet"));
		Assert.Contains("trickList/grid/2/equip_btn/label: EQUIP\n", o);
		Assert.Contains("[show] storePanel/cash: 700\n", o);
		Assert.Equal("2 4", Pref(data, "jumpCount") + " " + Pref(data, "activeTrick"));
		Assert.EndsWith("|1|1|0|2|2|0|0|0|0|0|0|0", Pref(data, "trickItemState"));
	}

	// A level sends the player to the store, by the first award's tutorial and by the finish panel's button: the Menu comes up with it open, once.
	[Fact]
	public void TheFirstAwardTutorialAndTheFinishPanelOpenTheStoreInTheMenuOnlyThatOnce()
	{
		// Plays level 1 from the menu to the finish line and waits for the finish panel.
		const string Finish = "click play\nwait 2\nclick Grid/level 1\nwait 2\nclick LevelStart/start\nwait 1\nsend Counter startRace\nwait 1\nhit FinishLine/object max_Neck\nwait 10\n";
		// The first finish goes on through the tutorial panel. The second finish, reached after a
		// return to the menu, goes through the finish panel's Store button.
		string o = Play.FromStart(Play.NewData(), Finish + "click TutPanel\nwait 1.1\nclick TutPanel\nwait 7\nshow helmetList/grid/1/name\n"
			+ "click play\nwait 2\nclick menuBtn\nwait 2\n" + Finish + "click FinishPanel/Store\nwait 2\n");
		// Splits the output at each Menu load and drops the text before the first one. The store
		// opens only in the second and fourth Menu loads.
		string[] menus = o.Split("[scene] Menu").Skip(1).ToArray();
		Assert.Equal(new[] { false, true, false, true }, menus.Select(m => m.Contains("store opened for business")));
		Assert.Contains("[show] storePanel/helmetList/grid/1/name: ", menus[1]);
		Assert.DoesNotContain("Exception", o);
	}
}
