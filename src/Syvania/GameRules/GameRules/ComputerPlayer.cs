using System.Collections.Generic;
using System.Linq;
using Syvania.GameRules.Codes;
using Syvania.GameRules.GameTypes;
using Syvania.GameRules.Models;

namespace Syvania.GameRules.GameRules
{
	/// <summary>
	/// A computer player: on its turn it draws from the stock (keeping the first card), Normal then
	/// melds what it can, and it discards its least connected card.
	/// </summary>
	public class ComputerPlayer : IPlayerController
	{
		private IGame game;
		private IGameForBot bot;
		private bool normal;

		public int CurrentPlayerId { get; private set; }

		private List<Card> Hand { get { return bot.Hands[CurrentPlayerId].Cards; } }

		public void Setup(IGame game, int playerId, bool isSpectator, GameTypeModel gameTypeModel, MatchOptions matchOptions)
		{
			this.game = game;
			bot = (IGameForBot)game;
			CurrentPlayerId = playerId;
			normal = matchOptions.Difficulty == (byte)DifficultyCode.Normal;
		}

		public void ActivateFirst(int playerId)
		{
			if (playerId == CurrentPlayerId)
			{
				bot.BotTakeStockRequest(playerId);
				game.Decision0Request(playerId, false);
				Play();
			}
		}

		public void Activate(int playerId)
		{
			if (playerId == CurrentPlayerId)
			{
				bot.BotTakeStockRequest(playerId);
				Play();
			}
		}

		private void Play()
		{
			while (normal && MeldOnce())
			{
			}
			var hand = Hand;
			var card = hand.OrderBy(c => Rules.IsWild(c) ? 1 : 0).ThenBy(c => hand.Count(o => o != c && Near(o, c))).ThenByDescending(c => Rules.Points(c)).First();
			bot.BotDiscardRequest(CurrentPlayerId, card.Id);
		}

		private static bool Near(Card a, Card b)
		{
			return a.Rank == b.Rank || (a.Suit == b.Suit && System.Math.Abs(a.Rank - b.Rank) <= 2);
		}

		/// <summary>
		/// One meld onto a team run or of a new run; false when none was made.
		/// </summary>
		private bool MeldOnce()
		{
			var hand = Hand;
			var before = hand.ToList();
			var teamId = bot.Teams.First(t => t.PlayerIds.Contains(CurrentPlayerId)).Id;
			foreach (var card in before.Where(c => !Rules.IsWild(c)))
			{
				foreach (var run in bot.RunGroups[teamId].Runs)
				{
					if (Valid(run.Cards.Concat(new[] { card }).ToList(), new List<Card> { card }))
					{
						game.MeldExistingRequest(CurrentPlayerId, new List<int> { card.Id }, run.Id);
						return !before.SequenceEqual(Hand);
					}
				}
			}
			foreach (var cards in Candidates(before))
			{
				if (Valid(cards, cards))
				{
					game.MeldNewRequest(CurrentPlayerId, cards.Select(c => c.Id).ToList());
					return !before.SequenceEqual(Hand);
				}
			}
			return false;
		}

		private bool Valid(List<Card> run, List<Card> fromHand)
		{
			RunType type;
			bool clean;
			L10nKeys? error;
			return bot.Rules.Check(run, out type, out clean, out error) != null && bot.CheckBeforeMeld(CurrentPlayerId, Hand.Except(fromHand).ToList());
		}

		/// <summary>
		/// Longest same-suit sequences of naturals (ace low or high) and groups of a rank.
		/// </summary>
		private static IEnumerable<List<Card>> Candidates(List<Card> hand)
		{
			var nat = hand.Where(c => !Rules.IsWild(c)).ToList();
			foreach (var suit in nat.Select(c => c.Suit).Distinct())
			{
				var byValue = new Dictionary<int, Card>();
				foreach (var c in nat.Where(c => c.Suit == suit))
				{
					byValue[(int)c.Rank] = c;
					if (c.Rank == CardRank.Ace)
					{
						byValue[14] = c;
					}
				}
				var seq = new List<Card>();
				for (var v = 1; v <= 15; ++v)
				{
					if (byValue.ContainsKey(v) && !seq.Contains(byValue[v]))
					{
						seq.Add(byValue[v]);
						continue;
					}
					if (seq.Count >= 3)
					{
						yield return seq;
					}
					seq = new List<Card>();
				}
			}
			foreach (var group in nat.GroupBy(c => c.Rank).Where(g => g.Count() >= 3))
			{
				yield return group.ToList();
			}
		}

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
