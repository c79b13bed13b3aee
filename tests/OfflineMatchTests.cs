/*
 * Plays offline matches against the computer: Load stores the match options the way the menu does,
 * fixes MatchApplication's seed, loads the Match scene and runs a frame. The tests then act for
 * local player 0 through clicks and check that the match reaches its result window and that
 * leaving returns to the main menu.
 */
using PlayFab.Json;
using Syvania.GameRules;
using Syvania.GameRules.Codes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils;
using Xunit;

public class OfflineMatchTests
{
	static void Load(int players)
	{
		Engine.Reset();
		Scenes.RegisterAll();
		// A fixed seed keeps the deal, and so the turns the loop below sees, the same on every
		// run.
		MatchApplication.Seed = 3;
		// As PlayAgainstComputerWindow stores them.
		PlayerPrefs.SetString("matchOptions", JsonWrapper.SerializeObject(new MatchOptions { Difficulty = (byte)DifficultyCode.Normal, NumberOfPlayers = (byte)players, PointsToWin = 0 }));
		SceneManager.LoadScene("Match");
		Engine.Frame();
	}

	[Fact]
	public void ExitLeavesTheTable()
	{
		Load(2);
		Engine.Wait(1);
		Assert.True(Engine.Click("ExitButton"));
		Engine.Frame();
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void MatchAgainstComputerPlaysToItsEnd()
	{
		Load(4);
		var app = Object.FindObjectOfType<MatchApplication>();
		var game = app.Game;
		var refused = false;
		// At most 2000 steps of half a second of game time each; the loop stops as soon as the
		// result window appears.
		for (var i = 0; i < 2000 && Engine.Find("MatchResultWindow") == null; i++)
		{
			Engine.Wait(0.5f);
			if (game.Players.Current != 0) continue;
			if (!refused)
			{
				// A discard before drawing is refused at the table.
				game.DiscardRequest(0, game.Hands[0].Cards[0].Id);
				Assert.Equal(Localization.Translate(L10nKeys.you_should_take_card), Engine.Find("Message").GetComponentInChildren<Text>().text);
				refused = true;
			}
			// The local player: draw (keeping a first card), then select a card and click the pile.
			Engine.Click("Stock");
			Engine.Wait(1);
			Engine.Click("KeepCard");
			Engine.Wait(1);
			// When keeping the drawn card left nothing selected, the first card in hand is
			// selected so that the pile click discards it.
			if (app.gameClient.PlayerHandView.GetSelectedCards().Count == 0)
			{
				Engine.Click("Card " + game.Hands[0].Cards[0].Id);
			}
			Engine.Click("Pile");
		}
		Assert.NotEqual("", Engine.Find("Result").GetComponent<Text>().text);
		Assert.True(Engine.Click("BackToMenu"));
		Engine.Frame();
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}
}
