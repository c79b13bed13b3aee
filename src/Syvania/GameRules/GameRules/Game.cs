/*
 * Runs the card game as the authority. Each request is checked against the turn, the phase and
 * Rules; on success it changes state and is announced through IGameApplication's dispatch calls. A
 * refused request is dropped or answers the player with a translated message. The round's first
 * turn draws one card to keep or throw (Take0, Decision0). After that a turn is Take (stock or
 * pile), then Meld (runs, then a discard). An emptied hand takes the team's pot; a round ends when
 * a team closes or stock and pots run out.
 */
using System.Collections.Generic;
using System.Linq;
using Scripts.Utils;
using Syvania.GameRules.GameTypes;
using Syvania.GameRules.Models;
using UnityEngine;
using Utils;

namespace Syvania.GameRules.GameRules
{
	// The card game: checks each request against the rules and sends what happens through the
	// IGameApplication. StartMatch begins it; a seed makes the shuffles repeatable.
	public class Game : IGame, IGameForBot, IGame4Bot
	{
		/// <summary>
		/// None means no round is running, so IsTurn refuses every request; Take0 and Decision0
		/// occur only on a round's first turn.
		/// </summary>
		private enum Phase { None, Take0, Decision0, Take, Meld }

		private const int CardsNumber = 11;

		readonly IGameApplication app;
		readonly GameTypeModel type;
		readonly MatchOptions options;
		readonly List<MatchPlayer> players;
		readonly System.Random random;

		private List<Card> deck = new List<Card>();
		private List<Card> stock = new List<Card>();
		/// <summary>
		/// Pots 0 and 1, kept sorted so RemovePot always takes the lowest remaining id.
		/// </summary>
		private SortedDictionary<int, List<Card>> pots = new SortedDictionary<int, List<Card>>();
		private Phase phase;
		private Card firstCard;
		/// <summary>
		/// Id of the single card just taken from the pile, which may not go straight back; -1 when
		/// none.
		/// </summary>
		private int justTaken = -1;
		private int dealer;
		/// <summary>
		/// Never reset, so run ids stay unique across rounds and teams.
		/// </summary>
		private int nextRunId;

		public RingList Players { get; } = new RingList();
		public Dictionary<int, Hand> Hands { get; } = new Dictionary<int, Hand>();
		public Dictionary<int, RunGroup> RunGroups { get; } = new Dictionary<int, RunGroup>();
		public DiscardPile DiscardPile { get; private set; } = new DiscardPile();
		public Rules Rules { get; }
		public List<Team> Teams { get; }

		public Game(IGameApplication app, GameTypeModel type, MatchOptions options, List<MatchPlayer> players, int? seed = null)
		{
			this.app = app;
			this.type = type;
			this.options = options;
			this.players = players;
			// With a seed, the same requests give the same deals every time.
			random = seed.HasValue ? new System.Random(seed.Value) : new System.Random();
			Rules = new Rules(type);
			Players.AddRange(players.Select(p => p.Id));
			Teams = players.GroupBy(p => p.TeamId).OrderBy(g => g.Key)
				.Select(g => new Team { Id = g.Key, PlayerIds = g.Select(p => p.Id).ToList() }).ToList();
		}

		private MatchStartInfo StartInfo() => new MatchStartInfo { Players = players, TrunInterval = options.TurnTime };

		// Sets the match up, draws for dealer (the highest card deals, ace high) and deals the first round.
		public void StartMatch()
		{
			app.SetupMatch_Dispatch(StartInfo());
			var cards = Shuffle(false);
			// Each player draws the card at its seat index in the shuffled deck: seat 0 gets
			// cards[0], seat 1 cards[1].
			var drawn = Players.ToDictionary(id => id, id => cards[Players.IndexOf(id)]);
			// The Ace is given 14 in place of its own rank, making it the highest draw.
			dealer = drawn.OrderByDescending(kv => kv.Value.Rank == CardRank.Ace ? 14 : (int)kv.Value.Rank).First().Key;
			app.DrawDealer_Dispatch(cards, drawn);
			StartRound();
		}

		private List<Card> Shuffle(bool jokers)
		{
			var cards = new List<Card>();
			// Two decks, each with every suit and rank, plus two jokers per deck when asked; ids
			// number the cards in creation order, before the shuffle.
			for (var deckNo = 0; deckNo < 2; ++deckNo)
			{
				for (var suit = CardSuit.Hearts; suit <= CardSuit.Spades; ++suit)
					for (var rank = CardRank.Ace; rank <= CardRank.King; ++rank)
						cards.Add(new Card { Id = cards.Count, Suit = suit, Rank = rank });
				for (var i = 0; jokers && i < 2; ++i)
					cards.Add(new Card { Id = cards.Count, Suit = CardSuit.Joker });
			}
			// A fresh random key per card shuffles the list; the same seed repeats the order.
			return cards.OrderBy(c => random.Next()).ToList();
		}

		private Card Pop()
		{
			var card = stock[0];
			stock.RemoveAt(0);
			return card;
		}

		// Deals in the order the views pop the stock: hands from the dealer's left, pots, pile.
		private void StartRound()
		{
			deck = Shuffle(type.JokersInTheDeck);
			stock = new List<Card>(deck);
			// Pointing at the dealer and stepping once makes the next seat both first to be dealt
			// and first to play.
			Players.Index = Players.IndexOf(dealer);
			Players.Next();
			var order = Players.FromCurrent();
			order.ForEach(id => Hands[id] = new Hand());
			for (var i = 0; i < CardsNumber; ++i)
				order.ForEach(id => Hands[id].Cards.Add(Pop()));
			pots.Clear();
			for (var potId = 0; potId < 2; ++potId)
				pots[potId] = Enumerable.Range(0, CardsNumber).Select(i => Pop()).ToList();
			DiscardPile = new DiscardPile();
			if (!type.EmptyPileAtTheBeginning)
				DiscardPile.Cards.Add(Pop());
			foreach (var team in Teams)
			{
				team.PotTaken = false;
				RunGroups[team.Id] = new RunGroup();
			}
			justTaken = -1;
			// Views get the whole shuffled deck and the seat order, so they can replay the deal
			// themselves.
			app.SetupRound_Dispatch(new RoundStartInfo { Stock = new List<Card>(deck), CardsNumber = CardsNumber, DistributionOrder = order });
			Teams.ForEach(t => app.UpdateScore_Dispatch(TableOf(t)));
			phase = Phase.Take0;
			app.ActivateFirst_Dispatch(Players.Current);
		}

		private Team TeamOf(int playerId) => Teams.First(t => t.PlayerIds.Contains(playerId));

		/// <summary>
		/// Table points sum Rules.Points over the team's runs; MatchPoints is the total carried
		/// from earlier rounds.
		/// </summary>
		private TableResult TableOf(Team team) => new TableResult { TeamId = team.Id, Points = RunGroups[team.Id].Runs.Sum(r => Rules.Points(r)), MatchPoints = team.Points };

		private void Refuse(int playerId, L10nKeys key)
		{
			Debug.Log("Game refuses " + playerId + ": " + key);
			app.SendMessageToPlayer(playerId, Localization.Translate(key));
		}

		private bool IsTurn(int playerId) => phase != Phase.None && Players.Current == playerId;

		private bool PotFree(Team team) => !team.PotTaken && pots.Count > 0;

		// Why the team can't close with this last card, its runs as they are or with a meld of type
		// melded (in place of run, where that meld extends it); null when it can.
		private L10nKeys? CloseError(Team team, Card last, Run run = null, RunType melded = RunType.None)
		{
			// With NeedCleanBuracoToEndGame only a clean buraco counts; a run being extended is
			// judged by its new type, melded, not its old one.
			var clean = type.NeedCleanBuracoToEndGame;
			if (!Rules.IsBuraco(melded, clean) && !RunGroups[team.Id].Runs.Any(r => r != run && Rules.IsBuraco(r.Type, clean)))
				return clean ? L10nKeys.you_dont_have_clean_buraco : L10nKeys.you_dont_have_buraco;
			return Rules.IsWild(last) ? L10nKeys.you_cant_leave_with_wildcard : (L10nKeys?)null;
		}

		// Without a pot to take, a hand keeps a card, and a last card the team can close with.
		private L10nKeys? MeldError(int id, List<Card> remainingCards, Run run = null, RunType melded = RunType.None)
		{
			var team = TeamOf(id);
			// While a pot is free an emptied hand will take it, so no limit applies.
			if (PotFree(team))
				return null;
			// No card left would leave nothing to discard; one card left must be a card the team
			// may close with.
			return remainingCards.Count == 0 ? L10nKeys.you_have_only_one_card_in_hand
				: remainingCards.Count == 1 ? CloseError(team, remainingCards[0], run, melded) : null;
		}

		public bool CheckBeforeMeld(int id, List<Card> remainingCards, Run run = null, RunType melded = RunType.None) => MeldError(id, remainingCards, run, melded) == null;

		public void MatchInitRequest()
		{
			app.GameFullInfo_Dispatch(new GameFullInfo
			{
				matchStartInfo = StartInfo(),
				stock = stock.Concat(deck.Except(stock)).ToList(),
				hands = Hands.ToDictionary(kv => kv.Key, kv => Ids(kv.Value.Cards)),
				pots = pots.ToDictionary(kv => kv.Key, kv => Ids(kv.Value)),
				discardPile = Ids(DiscardPile.Cards),
				teamsFullInfo = RunGroups.ToDictionary(kv => kv.Key, kv => new TeamFullInfo
				{
					runs = kv.Value.Runs.ToDictionary(r => r.Id, r => Ids(r.Cards)),
					tableResult = TableOf(Teams.First(t => t.Id == kv.Key))
				})
			});
		}

		private static List<int> Ids(IEnumerable<Card> cards) => cards.Select(c => c.Id).ToList();

		public void TakeStockRequest(int senderId)
		{
			// Out-of-turn requests, and requests with an empty stock, are ignored without a
			// message.
			if (!IsTurn(senderId) || stock.Count == 0)
				return;
			if (phase == Phase.Take0)
			{
				firstCard = Pop();
				phase = Phase.Decision0;
				app.Take0FromStock_Dispatch(senderId, firstCard);
			}
			else if (phase == Phase.Take)
			{
				var card = Pop();
				Hands[senderId].Cards.Add(card);
				phase = Phase.Meld;
				app.TakeFromStock_Dispatch(senderId, card);
			}
		}

		public void BotTakeStockRequest(int playerId) => TakeStockRequest(playerId);

		// A kept first card joins the hand; after a throw the player draws again.
		public void Decision0Request(int senderId, bool throwCard)
		{
			if (!IsTurn(senderId) || phase != Phase.Decision0)
				return;
			(throwCard ? DiscardPile.Cards : Hands[senderId].Cards).Add(firstCard);
			phase = throwCard ? Phase.Take : Phase.Meld;
			app.Decision0Response_Dispatch(senderId, firstCard, throwCard);
		}

		public void TakePileRequest(int senderId)
		{
			if (!IsTurn(senderId) || phase != Phase.Take || type.DiscardPileClosed || DiscardPile.Cards.Count == 0)
				return;
			var cards = DiscardPile.Cards;
			DiscardPile.Cards = new List<Card>();
			// Taking a one-card pile remembers that card, so DiscardRequest won't let it go
			// straight back while other cards remain.
			justTaken = cards.Count == 1 ? cards[0].Id : -1;
			Hands[senderId].Cards.AddRange(cards);
			phase = Phase.Meld;
			app.TakeFromPile_Dispatch(senderId, cards);
		}

		public void MeldNewRequest(int senderId, List<int> cards) => Meld(senderId, cards, -1, false);

		public void MeldNewFromPileRequest(int senderId, List<int> cards) => Meld(senderId, cards, -1, true);

		public void MeldExistingRequest(int senderId, List<int> cards, int runId) => Meld(senderId, cards, runId, false);

		public void MeldExistingFromPileRequest(int senderId, List<int> selectedCards, int runId) => Meld(senderId, selectedCards, runId, true);

		// A meld from the pile draws the whole pile, using its top card.
		private void Meld(int senderId, List<int> ids, int runId, bool fromPile)
		{
			if (!IsTurn(senderId))
				return;
			// A from-pile meld takes the pile in place of the draw, so it needs Take; a hand meld
			// needs Meld. Only a hand meld explains its refusal.
			if (phase != (fromPile ? Phase.Take : Phase.Meld))
			{
				if (!fromPile)
					Refuse(senderId, L10nKeys.you_should_take_card);
				return;
			}
			var hand = Hands[senderId].Cards;
			var team = TeamOf(senderId);
			var cards = hand.Where(c => ids.Contains(c.Id)).ToList();
			var run = RunGroups[team.Id].Runs.FirstOrDefault(r => r.Id == runId);
			// Every id must be in the hand (duplicate or unknown ids break the count), the run
			// must belong to the sender's team, and a from-pile meld needs a pile.
			if (cards.Count != ids.Count || (runId >= 0 && run == null) || (fromPile && DiscardPile.Top == null))
				return;
			var remaining = hand.Except(cards).ToList();
			if (fromPile)
			{
				cards.Add(DiscardPile.Top);
				// Only the top card joins the meld; the rest of the pile counts as hand for
				// MeldError, e.g. a five-card pile adds four to remaining.
				remaining.AddRange(DiscardPile.Cards.Take(DiscardPile.Cards.Count - 1));
			}
			// An extension is checked as the run's cards plus the new ones; Check returns them
			// sorted, or null, possibly with error set.
			var sorted = Rules.Check(run == null ? cards : run.Cards.Concat(cards).ToList(), out var runType, out var clean, out var error);
			error = sorted == null ? error : MeldError(senderId, remaining, run, runType);
			if (sorted == null || error != null)
			{
				if (error != null)
					Refuse(senderId, error.Value);
				return;
			}
			// Nothing changes until every check has passed, so a refused meld leaves hand, pile
			// and runs untouched.
			hand.Clear();
			hand.AddRange(remaining);
			if (fromPile)
			{
				DiscardPile.Cards.Clear();
				phase = Phase.Meld;
			}
			var isNew = run == null;
			if (isNew)
			{
				run = new Run { Id = nextRunId++ };
				RunGroups[team.Id].Runs.Add(run);
			}
			run.Cards = sorted;
			run.Type = runType;
			if (isNew && fromPile)
				app.CreateRunFromPile_Dispatch(senderId, run);
			else if (isNew)
				app.CreateRun_Dispatch(senderId, run);
			else if (fromPile)
				app.UpdateRunFromPile_Dispatch(senderId, run.Id, Ids(cards), Ids(sorted), clean);
			else
				app.UpdateRun_Dispatch(senderId, run.Id, Ids(cards), Ids(sorted), clean);
			app.UpdateScore_Dispatch(TableOf(team));
			// A hand emptied by melding takes the pot at once; MeldError only allowed this while a
			// pot was free.
			if (hand.Count == 0)
				TakePot(senderId);
		}

		private int RemovePot(List<Card> to)
		{
			var potId = pots.Keys.First();
			to.AddRange(pots[potId]);
			pots.Remove(potId);
			return potId;
		}

		private void TakePot(int playerId)
		{
			TeamOf(playerId).PotTaken = true;
			app.TakePot_Dispatch(playerId, RemovePot(Hands[playerId].Cards));
		}

		// An empty hand takes the team's pot or, once that is taken, closes the round.
		public void DiscardRequest(int senderId, int cardId)
		{
			if (!IsTurn(senderId))
				return;
			if (phase != Phase.Meld)
			{
				Refuse(senderId, L10nKeys.you_should_take_card);
				return;
			}
			var hand = Hands[senderId].Cards;
			var card = hand.FirstOrDefault(c => c.Id == cardId);
			var team = TeamOf(senderId);
			// Throwing the last card closes the round only when the team has no pot left to take;
			// otherwise the empty hand takes the pot and play goes on.
			var closing = hand.Count == 1 && !PotFree(team);
			// The just-taken card may be thrown only when it is the last card in hand.
			var error = cardId == justTaken && hand.Count > 1 ? L10nKeys.you_cant_throw_the_same_card
				: closing && card != null ? CloseError(team, card) : null;
			if (card == null || error != null)
			{
				if (error != null)
					Refuse(senderId, error.Value);
				return;
			}
			hand.Remove(card);
			DiscardPile.Cards.Add(card);
			justTaken = -1;
			app.DiscardCard_Dispatch(senderId, cardId);
			if (closing)
			{
				EndRound(team);
				return;
			}
			if (hand.Count == 0)
				TakePot(senderId);
			NextTurn();
		}

		public void BotDiscardRequest(int playerId, int cardId) => DiscardRequest(playerId, cardId);

		// An empty stock takes a pot still on the table; without one the round ends.
		private void NextTurn()
		{
			Players.Next();
			// An empty stock is refilled from the next pot; with no pots left the round ends with
			// no team closing.
			if (stock.Count == 0 && pots.Count == 0)
			{
				EndRound(null);
				return;
			}
			if (stock.Count == 0)
				app.MovePotToStock_Dispatch(RemovePot(stock));
			phase = Phase.Take;
			app.Activate_Dispatch(Players.Current);
		}

		// Scores the round; the match ends when a team reaches PointsToWin (0: after one round).
		private void EndRound(Team closer)
		{
			phase = Phase.None;
			var results = Teams.Select(t => Result(t, t == closer)).ToList();
			var best = results.Max(r => r.TotalPoints);
			// PointsToWin 0 ends the match after this round; with 1500, best totals below 1500,
			// such as 1200, deal another round.
			if (options.PointsToWin > 0 && best < options.PointsToWin)
			{
				app.RoundResults_Dispatch(new RoundResultModel { TeamRoundResults = results });
				dealer = Players[(Players.IndexOf(dealer) + 1) % Players.Count];
				StartRound();
				return;
			}
			// A tie for the best total makes every player Even; otherwise each player wins or
			// loses with its team.
			var even = results.Count(r => r.TotalPoints == best) > 1;
			app.MatchEnd_Dispatch(new MatchResultModel
			{
				TeamRoundResults = results,
				PlayerMatchResults = players.Select(p => new PlayerMatchResult
				{
					PlayerId = p.Id,
					Result = even ? MatchResultCode.Even : results.First(r => r.TeamId == p.TeamId).TotalPoints == best ? MatchResultCode.Win : MatchResultCode.Defeat
				}).ToList()
			});
		}

		private TeamRoundResult Result(Team team, bool closed)
		{
			var runs = RunGroups[team.Id].Runs;
			var result = new TeamRoundResult
			{
				TeamId = team.Id,
				RunPoints = runs.SelectMany(x => x.Cards).Sum(Rules.Points),
				BuracoPoints = runs.Sum(run => Rules.Bonus(run.Type)),
				ClosingPoints = closed ? 100 : 0,
				PotPoints = team.PotTaken ? 0 : -100,
				HandPoints = -team.PlayerIds.SelectMany(id => Hands[id].Cards).Sum(Rules.Points)
			};
			result.RoundPoints = result.RunPoints + result.BuracoPoints + result.ClosingPoints + result.PotPoints + result.HandPoints;
			// Adds the round into the team's running total, which TotalPoints reports.
			result.TotalPoints = team.Points += result.RoundPoints;
			return result;
		}

		public void ExitRequest()
		{
			// Phase None makes IsTurn false, so later requests are ignored; every player is
			// reported Disconnected.
			phase = Phase.None;
			app.PlayerDisconnectResult_Dispatch(new MatchResults
			{
				PlayerMatchResults = players.Select(p => new PlayerMatchResult { PlayerId = p.Id, Result = MatchResultCode.Disconnected }).ToList()
			});
		}
	}
}
