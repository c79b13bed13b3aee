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

/// <summary>
/// The Match scene's start: an offline match of the local player against computer players, with the
/// options PlayAgainstComputerWindow stored. Each dispatch waits in a queue and reaches GameClient
/// and the computer players once the table's animation of the one before has ended.
/// </summary>
public class MatchApplication : MonoBehaviour, IGameApplication
{
	public GameClient gameClient;

	/// <summary>
	/// When set (tests), the game shuffles from this seed.
	/// </summary>
	public static int? Seed;

	public Game Game { get; private set; }

	private const int LocalPlayerId = 0;

	// GameClient shows the round window for 10 s.
	private const float RoundResultInterval = 10f;

	private readonly Queue<KeyValuePair<Action, float>> queue = new Queue<KeyValuePair<Action, float>>();

	private readonly List<IPlayerController> controllers = new List<IPlayerController>();

	private void Start()
	{
		var options = JsonWrapper.DeserializeObject<MatchOptions>(PlayerPrefs.GetString("matchOptions"));
		var gameType = new GameTypeFactory().GetGameTypeModel(options.GameType);
		var count = options.NumberOfPlayers == 4 ? 4 : 2;
		Debug.Log("MatchApplication: " + gameType.Name + ", " + count + " players, to " + options.PointsToWin);

		// Seats go round the table, so at four the partners sit across.
		var players = Enumerable.Range(0, count).Select(i => new MatchPlayer
		{
			Id = i,
			UserId = i == LocalPlayerId ? "local" : "computer" + i,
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
			{
				yield return null;
				continue;
			}
			var item = queue.Dequeue();
			item.Key();
			if (item.Value > 0)
			{
				yield return new WaitForSeconds(item.Value);
			}
		}
	}

	private void Send(Action<IPlayerController> action, float delay = 0.4f)
	{
		queue.Enqueue(new KeyValuePair<Action, float>(() => controllers.ForEach(action), delay));
	}

	public void ActivateFirst_Dispatch(int playerId) { Send(c => c.ActivateFirst(playerId)); }
	public void Activate_Dispatch(int playerId) { Send(c => c.Activate(playerId)); }
	public void SetupMatch_Dispatch(MatchStartInfo msInfo) { Send(c => c.SetupMatch(msInfo), 0); }

	// The deal: half a second, 0.2 s a card to each player, 0.1 s a pot card, with a margin.
	public void SetupRound_Dispatch(RoundStartInfo info) { Send(c => c.SetupRound(info), 1f + info.CardsNumber * info.DistributionOrder.Count * 0.21f + 22 * 0.11f); }

	public void GameFullInfo_Dispatch(GameFullInfo gameFullInfo) { gameClient.SetupFromGameFullInfo(gameFullInfo); }
	public void TakeFromPile_Dispatch(int playerId, List<Card> list) { Send(c => c.TakeFromPile(playerId, list)); }
	public void TakeFromStock_Dispatch(int playerId, Card card) { Send(c => c.TakeFromStock(playerId, card.Id)); }
	public void Take0FromStock_Dispatch(int playerId, Card card) { Send(c => c.Take0FromStock(playerId, card.Id)); }
	public void MovePotToStock_Dispatch(int potId) { Send(c => c.MovePotToStock(potId)); }
	public void CancelRuns_Dispatch(int playerId, List<int> runs) { Send(c => c.CancelRuns(playerId, runs)); }
	public void CreateRun_Dispatch(int playerId, Run run) { var ids = Ids(run); Send(c => c.CreateRun(playerId, run.Id, ids)); }
	public void CreateRunFromPile_Dispatch(int playerId, Run run) { var ids = Ids(run); Send(c => c.CreateRunFromPile(playerId, run.Id, ids)); }
	public void UpdateRun_Dispatch(int playerId, int runId, List<int> selectedCardIds, List<int> sortedCards, bool isClean) { Send(c => c.UpdateRun(playerId, runId, selectedCardIds, sortedCards, isClean)); }
	public void UpdateRunFromPile_Dispatch(int playerId, int runId, List<int> selectedCardIds, List<int> sortedCards, bool isClean) { Send(c => c.UpdateRunFromPile(playerId, runId, selectedCardIds, sortedCards, isClean)); }
	public void DiscardCard_Dispatch(int playerId, int cardId) { Send(c => c.DiscardCard(playerId, cardId)); }
	public void TakePot_Dispatch(int playerId, int potId) { Send(c => c.TakePot(playerId, potId)); }
	public void RoundResults_Dispatch(RoundResultModel model) { Send(c => c.RoundResults(model), RoundResultInterval + 0.5f); }

	/// <summary>
	/// The match window's button leads back to the menu.
	/// </summary>
	public void MatchEnd_Dispatch(MatchResultModel model) { Send(c => c.MatchEnd(model), 0); }

	public void DrawDealer_Dispatch(List<Card> cards, Dictionary<int, Card> playersCards) { Send(c => c.DrawDealer(cards, playersCards), playersCards.Count + 0.5f); }
	public void UpdateScore_Dispatch(TableResult tableResult) { Send(c => c.UpdateScore(tableResult), 0); }
	public void Decision0Response_Dispatch(int senderId, Card card, bool throwCard) { Send(c => c.Decision0Response(senderId, card.Id, throwCard)); }

	public void PlayerDisconnectResult_Dispatch(MatchResults result)
	{
		queue.Clear();
		ApplicationController.SwitchScene("MainMenu", false);
	}

	public void SendMessageToPlayer(int playerId, string message)
	{
		if (playerId == LocalPlayerId)
		{
			gameClient.TakeMessage(message);
		}
	}

	private static List<int> Ids(Run run)
	{
		return run.Cards.Select(c => c.Id).ToList();
	}
}
