using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PlayFab.Json;
using Syvania.Common;
using Syvania.GameRules;
using Syvania.GameRules.GameRules;
using Syvania.GameRules.GameTypes;
using Syvania.GameRules.Models;
using UnityEngine;

// The Match scene's start: the local player against computer players, with the options that
// PlayAgainstComputerWindow stored. Dispatches wait in a queue and reach GameClient and the computer
// players once the table has animated the one before.
public class MatchApplication : MonoBehaviour, IGameApplication
{
	public GameClient gameClient;

	public static int? Seed; // tests

	public Game Game { get; private set; }

	private const int LocalPlayerId = 0;

	private readonly Queue<(Action, float)> queue = new Queue<(Action, float)>();

	private readonly List<IPlayerController> controllers = new List<IPlayerController>();

	private void Start()
	{
		var options = JsonWrapper.DeserializeObject<MatchOptions>(PlayerPrefs.GetString("matchOptions"));
		var gameType = new GameTypeFactory().GetGameTypeModel(options.GameType);
		Debug.Log("Match: " + gameType.Name);

		// Seats go round the table, so at four the partners sit across.
		var players = Enumerable.Range(0, options.NumberOfPlayers == 4 ? 4 : 2).Select(i => new MatchPlayer
		{
			Id = i,
			NickName = i == LocalPlayerId ? "You" : "Computer " + i,
			TeamId = i % 2,
			IsBot = i != LocalPlayerId
		}).ToList();

		Game = new Game(this, gameType, options, players, Seed);
		gameClient.Setup(Game, LocalPlayerId, false, gameType, options);
		controllers.Add(gameClient);
		foreach (var player in players.Where(p => p.IsBot))
		{
			var bot = new ComputerPlayer();
			bot.Setup(Game, player.Id, false, gameType, options);
			controllers.Add(bot);
		}

		StartCoroutine(Deliver());
		Game.StartMatch();
	}

	private IEnumerator Deliver()
	{
		while (true)
		{
			if (queue.Count == 0)
				yield return null;
			else
			{
				var (action, delay) = queue.Dequeue();
				action();
				yield return new WaitForSeconds(delay);
			}
		}
	}

	private void Send(Action<IPlayerController> action, float delay = 0.4f)
	{
		queue.Enqueue((() => controllers.ForEach(action), delay));
	}

	private static List<int> Ids(Run run) => run.Cards.Select(c => c.Id).ToList();

	// Delays (the online match waits the same): a second a player for the dealer draw; the deal takes
	// half a second, 0.2 s a card to each player and 0.1 s a pot card, each up to a frame more;
	// GameClient shows the round window 10 s.
	public static float DealerDrawTime(Dictionary<int, Card> drawn) => drawn.Count + 0.5f;
	public static float DealTime(RoundStartInfo info) => 1f + info.CardsNumber * info.DistributionOrder.Count * 0.24f + 22 * 0.14f;
	public const float RoundWindowTime = 10.5f;

	public void SetupMatch_Dispatch(MatchStartInfo info) => Send(c => c.SetupMatch(info), 0);
	public void DrawDealer_Dispatch(List<Card> cards, Dictionary<int, Card> drawn) => Send(c => c.DrawDealer(cards, drawn), DealerDrawTime(drawn));
	public void SetupRound_Dispatch(RoundStartInfo info) => Send(c => c.SetupRound(info), DealTime(info));
	public void RoundResults_Dispatch(RoundResultModel model) => Send(c => c.RoundResults(model), RoundWindowTime);
	public void MatchEnd_Dispatch(MatchResultModel model) => Send(c => c.MatchEnd(model), 0);
	public void UpdateScore_Dispatch(TableResult result) => Send(c => c.UpdateScore(result), 0);
	public void ActivateFirst_Dispatch(int p) => Send(c => c.ActivateFirst(p));
	public void Activate_Dispatch(int p) => Send(c => c.Activate(p));
	public void TakeFromPile_Dispatch(int p, List<Card> list) => Send(c => c.TakeFromPile(p, list));
	public void TakeFromStock_Dispatch(int p, Card card) => Send(c => c.TakeFromStock(p, card.Id));
	public void Take0FromStock_Dispatch(int p, Card card) => Send(c => c.Take0FromStock(p, card.Id));
	public void Decision0Response_Dispatch(int p, Card card, bool thrown) => Send(c => c.Decision0Response(p, card.Id, thrown));
	public void MovePotToStock_Dispatch(int id) => Send(c => c.MovePotToStock(id));
	public void TakePot_Dispatch(int p, int id) => Send(c => c.TakePot(p, id));
	public void CancelRuns_Dispatch(int p, List<int> runs) => Send(c => c.CancelRuns(p, runs));
	public void CreateRun_Dispatch(int p, Run run) { var ids = Ids(run); Send(c => c.CreateRun(p, run.Id, ids)); }
	public void CreateRunFromPile_Dispatch(int p, Run run) { var ids = Ids(run); Send(c => c.CreateRunFromPile(p, run.Id, ids)); }
	public void UpdateRun_Dispatch(int p, int runId, List<int> cards, List<int> sorted, bool clean) => Send(c => c.UpdateRun(p, runId, cards, sorted, clean));
	public void UpdateRunFromPile_Dispatch(int p, int runId, List<int> cards, List<int> sorted, bool clean) => Send(c => c.UpdateRunFromPile(p, runId, cards, sorted, clean));
	public void DiscardCard_Dispatch(int p, int id) => Send(c => c.DiscardCard(p, id));
	public void GameFullInfo_Dispatch(GameFullInfo info) => gameClient.SetupFromGameFullInfo(info);

	// The game's answer to ExitRequest: back to the menu. (At the match's end the match window's button
	// leads there.)
	public void PlayerDisconnectResult_Dispatch(MatchResults result)
	{
		queue.Clear();
		ApplicationController.SwitchScene("MainMenu", false);
	}

	public void SendMessageToPlayer(int playerId, string message)
	{
		if (playerId == LocalPlayerId)
			gameClient.TakeMessage(message); // refusals show at once
	}
}
