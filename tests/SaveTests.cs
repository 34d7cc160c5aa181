/*
 * A fresh data folder makes GameData.init mark a new user, with terms not accepted and 20 tutorial
 * flags. Values saved through saveState and Flush are read back by loadState after the prefs and
 * fields are cleared.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void NewUserIsMadeOnAFreshInstallAndTheSavedStateComesBack()
	{
		Engine.DataFolder = Play.NewData();
		PlayerPrefs.Reset();
		GameData.inited = 0;
		GameData.init();
		Assert.Equal(1, PlayerPrefs.GetInt("newUser"));
		Assert.Equal(0, PlayerPrefs.GetInt("terms"));
		Assert.Equal(20, GameData.tutorialFlags.Length);

		GameData.dollarsGot = 1234;
		GameData.fame = 7;
		GameData.helmet = 3;
		GameData.itemState[3] = 2;
		GameData.saveState(null);
		PlayerPrefs.Flush();
		PlayerPrefs.Reset();
		GameData.dollarsGot = GameData.fame = GameData.helmet = 0;
		GameData.itemState = null;

		GameData.loadState();
		Assert.Equal(1234, GameData.dollarsGot);
		Assert.Equal(7, GameData.fame);
		Assert.Equal(3, GameData.helmet);
		Assert.Equal(2, GameData.itemState[3]);
	}
}
