using System.Collections.Generic;
using System.Linq;
using Syvania.GameRules.Codes;
using Syvania.GameRules.GameTypes;
using Syvania.GameRules.Models;

namespace Syvania.GameRules.GameRules
{
	// A computer player: on its turn it draws from the stock (keeping the first card), Normal then melds
	// what it can, and it discards its least connected card.
	public class ComputerPlayer : IPlayerController
	{
		private IGame game;
		private IGameForBot bot;
		private bool normal;

		public int CurrentPlayerId { get; private set; }

		private List<Card> Hand => bot.Hands[CurrentPlayerId].Cards;

		public void Setup(IGame game, int playerId, bool isSpectator, GameTypeModel gameTypeModel, MatchOptions matchOptions)
		{
			this.game = game;
			bot = (IGameForBot)game;
			CurrentPlayerId = playerId;
			normal = matchOptions.Difficulty == (byte)DifficultyCode.Normal;
		}

		public void ActivateFirst(int playerId) => Turn(playerId, true);

		public void Activate(int playerId) => Turn(playerId, false);

		private void Turn(int playerId, bool first)
		{
			if (playerId != CurrentPlayerId)
				return;
			// Normal takes the pile when its top card makes a run with the hand (a closed pile with that run).
			var top = bot.DiscardPile.Top;
			var run = normal && !first && top != null ? Candidates(Hand.Concat(new[] { top }).ToList()).FirstOrDefault(c => c.Contains(top) && Valid(c, c)) : null;
			if (run != null)
			{
				game.TakePileRequest(playerId);
				game.MeldNewFromPileRequest(playerId, run.Where(c => c != top).Select(c => c.Id).ToList());
			}
			if (bot.DiscardPile.Top == top)
				bot.BotTakeStockRequest(playerId);
			if (first)
				game.Decision0Request(playerId, false);
			while (normal && MeldOnce())
			{
			}
			// The least connected card goes, wildcards last; a refused one is followed by the next.
			var hand = Hand.ToList();
			foreach (var card in hand.OrderBy(Rules.IsWild).ThenBy(c => hand.Count(o => o != c && Near(o, c))).ThenByDescending(Rules.Points))
			{
				bot.BotDiscardRequest(playerId, card.Id);
				if (!Hand.Contains(card))
					break;
			}
		}

		private static bool Near(Card a, Card b) => a.Rank == b.Rank || (a.Suit == b.Suit && System.Math.Abs(a.Rank - b.Rank) <= 2);

		// One meld onto a team run or of a new run; false when none was made.
		private bool MeldOnce()
		{
			var before = Hand.ToList();
			var teamId = bot.Teams.First(t => t.PlayerIds.Contains(CurrentPlayerId)).Id;
			foreach (var card in before.OrderBy(Rules.IsWild))
			{
				// A wildcard only makes a buraco.
				var run = bot.RunGroups[teamId].Runs.FirstOrDefault(r => (!Rules.IsWild(card) || r.Cards.Count == 6) && Valid(r.Cards.Concat(new[] { card }).ToList(), new List<Card> { card }, r));
				if (run != null)
				{
					game.MeldExistingRequest(CurrentPlayerId, new List<int> { card.Id }, run.Id);
					return !before.SequenceEqual(Hand);
				}
			}
			var cards = Candidates(before).FirstOrDefault(c => Valid(c, c));
			if (cards != null)
				game.MeldNewRequest(CurrentPlayerId, cards.Select(c => c.Id).ToList());
			return !before.SequenceEqual(Hand);
		}

		// The game's own check, onto the team run where the meld extends one.
		private bool Valid(List<Card> run, List<Card> fromHand, Run onto = null) =>
			bot.Rules.Check(run, out var type, out var clean, out var error) != null && bot.CheckBeforeMeld(CurrentPlayerId, Hand.Except(fromHand).ToList(), onto, type);

		// Longest same-suit sequences of naturals (ace low or high) and groups of a rank.
		private static IEnumerable<List<Card>> Candidates(List<Card> hand)
		{
			var nat = hand.Where(c => !Rules.IsWild(c)).ToList();
			foreach (var suit in nat.Select(c => c.Suit).Distinct())
			{
				var byValue = new Dictionary<int, Card>();
				foreach (var c in nat.Where(c => c.Suit == suit))
					byValue[c.Rank == CardRank.Ace ? 14 : (int)c.Rank] = byValue[(int)c.Rank] = c;
				var seq = new List<Card>();
				for (var v = 1; v <= 15; ++v)
				{
					if (byValue.ContainsKey(v) && !seq.Contains(byValue[v]))
						seq.Add(byValue[v]);
					else
					{
						if (seq.Count >= 3)
							yield return seq;
						seq = new List<Card>();
					}
				}
			}
			foreach (var group in nat.GroupBy(c => c.Rank).Where(g => g.Count() >= 3))
				yield return group.ToList();
		}

		// The other events need no answer.
		public void Take0FromStock(int playerId, int id) { }
		public void Decision0Response(int playerId, int id, bool throwCard) { }
		public void TakeFromStock(int playerId, int cardId) { }
		public void TakeFromPile(int playerId, List<Card> list) { }
		public void CancelRuns(int playerId, List<int> runs) { }
		public void CreateRun(int playerId, int runId, List<int> sortedCardIds) { }
		public void UpdateRun(int playerId, int runId, List<int> selectedCardIds, List<int> sortedCardIds, bool isClean) { }
		public void CreateRunFromPile(int playerId, int id, List<int> list) { }
		public void UpdateRunFromPile(int playerId, int runId, List<int> selectedCardIds, List<int> sortedCards, bool isClean) { }
		public void DiscardCard(int playerId, int cardId) { }
		public void TakeMessage(string message) { }
		public void SetupMatch(MatchStartInfo msInfo) { }
		public void SetupRound(RoundStartInfo roundStartInfo) { }
		public void UpdateTick(float deltaTime) { }
		public void TakePot(int playerId, int potId) { }
		public void RoundResults(RoundResultModel roundResultModel) { }
		public void MovePotToStock(int potId) { }
		public void UpdateScore(TableResult currentResult) { }
		public void MatchEnd(MatchResultModel matchResultModel) { }
		public void DrawDealer(List<Card> cards, Dictionary<int, Card> playersCards) { }
	}
}
