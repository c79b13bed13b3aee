/*
 * Drives the menu scenes through the Engine harness: each test resets the engine, registers the
 * scenes and loads one, then clicks named objects and checks which windows exist or what was
 * stored. Every click goes through a helper that fails on a missing target and runs a frame, so
 * the click's effects are visible to the next lookup. The tests cover the options window's
 * buttons, the play-against-computer setup saved to PlayerPrefs, and the play-now rule description
 * for each game type.
 */
using System;
using Newtonsoft.Json;
using Syvania.GameRules;
using Syvania.GameRules.Codes;
using Syvania.GameRules.GameTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Reset comes before RegisterAll so each test starts from an empty engine with the scene table
	/// rebuilt; the frame after LoadScene lets the loaded scene's objects start before the test
	/// looks them up.
	/// </summary>
	static void Load(string scene)
	{
		Engine.Reset();
		Scenes.RegisterAll();
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	static void Click(string name)
	{
		Assert.True(Engine.Click(name), name);
		Engine.Frame();
	}

	[Fact]
	public void OptionsButtonsOpenTheirWindowsAndOptionsCloses()
	{
		Load("Multiplayer");
		// A flat list of pairs: each even index is a button inside the options window, and the odd
		// index after it names the window that button should open.
		var pairs = new[] { "ShopButton", "ShopWindow", "ProfileButton", "PlayerProfileWindow", "MessagesButton", "MessagesWindow",
			"FriendsButton", "FriendsListWindow", "BlackListButton", "BlackListWindow", "NotificationsButton", "NotificationsWindow",
			"FindUserButton", "FindUserWindow" };
		for (int i = 0; i < pairs.Length; i += 2)
		{
			Click("OptionsButton");
			Click(pairs[i]);
			Assert.NotNull(Engine.Find(pairs[i + 1]));
			Click("CloseOptionsButton");
			Assert.Null(Engine.Find("OptionsWindow"));
			// Closing the options window leaves the opened window in place, so the menu manager's
			// top menu is closed directly before checking that the window is gone.
			Engine.Find("Menu").GetComponent<MenuManager>().CloseTopMenu();
			Assert.Null(Engine.Find(pairs[i + 1]));
		}
		Click("OptionsButton");
		// A click outside the options window also closes it.
		Click("Outside");
		Assert.Null(Engine.Find("OptionsWindow"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PlayAgainstComputerStoresOptionsAndSwitchesToMatch(bool vipCheat)
	{
		Load("MainMenu");
		// An empty builder for the Match scene lets PlayButton switch scenes without building a
		// table, so only the stored options and the active scene name are checked.
		Engine.Scenes["Match"] = () => { };
		if (vipCheat)
		{
			// With the VIP flag set, the window shows the rule-super group and the test turns it
			// on, so RuleSuper is expected to equal the flag in both cases.
			PlayerPrefs.SetInt("VIP_STATUS", 1);
		}
		Click("PlayAgainstComputerButton");
		Assert.Equal(vipCheat, Engine.Find("RuleSuperGroup") != null);
		Click("4PlayersToggle");
		Click("2500Toggle");
		Click("NormalToggle");
		if (vipCheat)
		{
			Click("OnToggle");
		}
		Click("PlayButton");
		var options = JsonConvert.DeserializeObject<MatchOptions>(PlayerPrefs.GetString("matchOptions"));
		Assert.Equal(4, options.NumberOfPlayers);
		Assert.Equal(2500, options.PointsToWin);
		Assert.Equal((byte)DifficultyCode.Normal, options.Difficulty);
		Assert.Equal(vipCheat, options.RuleSuper);
		Assert.Equal("Match", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void PlayNowDescribesEachGameTypesRules()
	{
		Load("Multiplayer");
		Click("PlayNowButton");
		// The order matters: each toggle's index is passed to GetGameTypeModel as the game type,
		// so toggle 0 must describe type 0, and so on.
		var toggles = new[] { "ItalianToggle", "RoyalToggle", "ClosedToggle", "StblToggle", "OpenToggle", "SyvaniaToggle" };
		for (int type = 0; type < toggles.Length; type++)
		{
			Click(toggles[type]);
			var m = new GameTypeFactory().GetGameTypeModel(type);
			var lines = Engine.Find("DescriptionText").GetComponent<Text>().text.Split(Environment.NewLine);
			Assert.Equal(string.Format(Localization.Translate(L10nKeys.play_now_rules), m.Name), lines[0]);
			Assert.Equal(new[] {
				Localization.Translate(m.DiscardPileClosed ? L10nKeys.play_now_discrard_pile_closed : L10nKeys.play_now_discrard_pile_open),
				Localization.Translate(m.Buraco1000Allowed ? L10nKeys.play_now_1000_allowed : L10nKeys.play_now_1000_not_allowed),
				Localization.Translate(m.NeedCleanBuracoToEndGame ? L10nKeys.play_now_clean_run_to_end_on : L10nKeys.play_now_clean_run_to_end_off),
				Localization.Translate(m.ThreeOfAKindAllowed ? L10nKeys.play_now_three_of_kind_on : L10nKeys.play_now_three_of_kind_off),
				Localization.Translate(m.JokersInTheDeck ? L10nKeys.play_now_jockers_allowed : L10nKeys.play_now_jockers_not_allowed) },
				lines[1..6]);
		}
	}
}
