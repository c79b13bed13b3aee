/*
 * Collects the settings for a match against the computer from four radio groups and then starts
 * the match scene. Each group's OnChanged handler maps the chosen toggle's GameObject name to a
 * value kept in a field. The handlers are attached only between OnOpen and OnClose. Play packs the
 * fields into MatchOptions, serialises them to JSON, stores the JSON in PlayerPrefs under
 * "matchOptions", and switches to the "Match" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Syvania.Common;
using BelveTo.UI;
using Syvania.GameRules;
using Syvania.GameRules.Codes;
using PlayFab.Json;

public class PlayAgainstComputerWindow : WindowBase
{
	[SerializeField]
	RadioGroup pointsToWinGroup;

	[SerializeField]
	RadioGroup numberOfPlayersGroup;

	[SerializeField]
	RadioGroup difficultyGroup;

	[SerializeField]
	RadioGroup ruleSuperGroup;

	[SerializeField]
	Button playButton;

	/// <summary>
	/// These hold the last chosen values. They start at 0 or false and keep their old values across
	/// opens until a toggle event changes them.
	/// </summary>
	private int pointsToWin;
	private int numberOfPlayers;
	private int difficulty;
	private bool ruleSuper;

	protected override void OnSetup()
	{
		base.OnSetup();
	}

	public override void Show()
	{
		// The super-rule group is visible only when the VIP_STATUS cheat is enabled. This is set
		// before base.Show, so the group is already in the right state when the window appears.
		ruleSuperGroup.gameObject.SetActive(CheatMenu.IsCheatEnabled(Cheats.VIP_STATUS));

		base.Show();

		difficultyGroup.ResetToggles();
		numberOfPlayersGroup.ResetToggles();
		pointsToWinGroup.ResetToggles();
		ruleSuperGroup.ResetToggles();
	}

	protected override void OnOpen()
	{
		// Attached on every open and removed in OnClose, so repeated opens do not stack handlers.
		pointsToWinGroup.OnChanged += PointsToWinGroup_OnChanged;
		numberOfPlayersGroup.OnChanged += NumberOfPlayersGroup_OnChanged;
		difficultyGroup.OnChanged += DifficultyGroup_OnChanged;
		ruleSuperGroup.OnChanged += RuleSuperGroup_OnChanged;
		playButton.onClick.AddListener(PlayButton_onClick);
	}

	protected override void OnClose()
	{
		pointsToWinGroup.OnChanged -= PointsToWinGroup_OnChanged;
		numberOfPlayersGroup.OnChanged -= NumberOfPlayersGroup_OnChanged;
		difficultyGroup.OnChanged -= DifficultyGroup_OnChanged;
		ruleSuperGroup.OnChanged -= RuleSuperGroup_OnChanged;
		playButton.onClick.RemoveListener(PlayButton_onClick);
	}

	private void RuleSuperGroup_OnChanged(Toggle obj)
	{
		// Only a toggle named "OnToggle" turns the rule on. Any other toggle name turns it off.
		ruleSuper = obj.name == "OnToggle";
	}

	private void DifficultyGroup_OnChanged(Toggle obj)
	{
		// Toggle names must match the scene objects exactly. An unknown name logs an error and
		// leaves the previous difficulty unchanged.
		switch (obj.name)
		{
			case "EasyToggle":
				difficulty = (int)DifficultyCode.Easy;
				break;
			case "NormalToggle":
				difficulty = (int)DifficultyCode.Normal;
				break;
			default:
				Debug.LogError("NumberOfPlayersGroup_OnChanged() - unknown toggle: " + obj.name);
				break;
		}
		Debug.Log("N of players: " + numberOfPlayers);
	}

	private void NumberOfPlayersGroup_OnChanged(Toggle obj)
	{
		switch (obj.name)
		{
			case "2PlayersToggle":
				numberOfPlayers = 2;
				break;
			case "4PlayersToggle":
				numberOfPlayers = 4;
				break;
			default:
				Debug.LogError("NumberOfPlayersGroup_OnChanged() - unknown toggle: " + obj.name);
				break;
		}
		Debug.Log("N of players: " + numberOfPlayers);
	}

	private void PointsToWinGroup_OnChanged(Toggle obj)
	{
		
		// For example, choosing "2000Toggle" sets pointsToWin to 2000. An unrecognised name keeps
		// the previous value, which is 0 if nothing was chosen before.
		switch(obj.name)
		{
			case "1500Toggle":
				pointsToWin = 1500;
				break;
			case "2000Toggle":
				pointsToWin = 2000;
				break;
			case "2500Toggle":
				pointsToWin = 2500;
				break;
			default:
				Debug.LogError("PointsToWinGroup_OnChanged() - unknown toggle: " + obj.name);
				break;
		}
		Debug.Log("Points To Win: " + pointsToWin);
	}

	private void PlayButton_onClick()
	{
		// Difficulty and player count are narrowed to byte. The values set above (2, 4 and the
		// DifficultyCode values) fit.
		var matchOptions = new MatchOptions()
		{
			RuleSuper = ruleSuper,
			Difficulty = (byte) difficulty,
			NumberOfPlayers = (byte) numberOfPlayers,
			PointsToWin = pointsToWin,
			GameType = (byte)GameTypeCode.Italian
		};

		var matchOptionsJson = JsonWrapper.SerializeObject(matchOptions);

		Debug.Log("PlayAgainst... " + matchOptionsJson);
		// The JSON is passed on to the next scene through this PlayerPrefs key and is overwritten
		// on every Play.
		PlayerPrefs.SetString("matchOptions", matchOptionsJson);

		ApplicationController.SwitchScene("Match", false);
    }
}
