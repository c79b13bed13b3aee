using System.Collections.Generic;
using System.Linq;
using Syvania.GameRules.GameTypes;

namespace Syvania.GameRules
{
	// Which runs are valid for a game type, their RunType and the points.
	public class Rules
	{
		private readonly GameTypeModel type;

		public Rules(GameTypeModel type)
		{
			this.type = type;
		}

		public static bool IsWild(Card c) => c.Suit == CardSuit.Joker || c.Rank == CardRank.Two;

		// Joker 30, two 20, ace 15, eight to king 10, three to seven 5.
		public static int Points(Card c) => c.Suit == CardSuit.Joker ? 30 : c.Rank == CardRank.Two ? 20 : c.Rank == CardRank.Ace ? 15 : c.Rank >= CardRank.Eight ? 10 : 5;

		public static bool IsBuraco(RunType t, bool clean) => t == RunType.Clean || t == RunType.Run500 || t == RunType.Run1000 || (!clean && t == RunType.Dirty);

		public static int Bonus(RunType t) => t == RunType.Clean ? 200 : t == RunType.Dirty ? 100 : t == RunType.Run500 ? 500 : t == RunType.Run1000 ? 1000 : 0;

		public static int Points(Run run) => run.Cards.Sum(Points) + Bonus(run.Type);

		// The cards sorted as a run, or null when they make none (error tells why where a key says it).
		public List<Card> Check(List<Card> cards, out RunType runType, out bool clean, out L10nKeys? error)
		{
			runType = RunType.None;
			error = null;
			var wild = cards.Where(IsWild).ToList();
			var nat = cards.Except(wild).ToList();
			List<Card> sorted = null;
			Card wildcard = null;
			if (cards.Count >= 3 && nat.Count > 0)
			{
				if (type.ThreeOfAKindAllowed && nat.All(c => c.Rank == nat[0].Rank) && wild.Count <= 1)
				{
					wildcard = wild.FirstOrDefault();
					sorted = nat.Concat(wild).ToList();
				}
				else if (nat.All(c => c.Suit == nat[0].Suit))
				{
					// A two of the run's suit in its natural place is no wildcard.
					var two = wild.FirstOrDefault(c => c.Suit == nat[0].Suit);
					if (two != null && wild.Count <= 2)
					{
						wildcard = wild.FirstOrDefault(c => c != two);
						sorted = Fit(nat.Concat(new[] { two }).ToList(), wildcard);
					}
					if (sorted == null && wild.Count <= 1)
					{
						wildcard = wild.FirstOrDefault();
						sorted = Fit(nat, wildcard);
					}
				}
			}
			clean = wildcard == null;
			if (sorted == null)
			{
				if (cards.Count(c => c.Rank == CardRank.Two) > 1)
					error = L10nKeys.two_deuces_are_not_allowed;
				return null;
			}
			var n = sorted.Count;
			runType = n < 7 ? RunType.Plain : !clean ? RunType.Dirty
				: type.Buraco1000Allowed && n == 14 ? RunType.Run1000
				: type.Buraco1000Allowed && n == 13 ? RunType.Run500 : RunType.Clean;
			return sorted;
		}

		// Same-suit naturals in sequence (ace low or high), the wildcard filling a gap or an end.
		private static List<Card> Fit(List<Card> nat, Card wild)
		{
			var aces = nat.Count(c => c.Rank == CardRank.Ace);
			foreach (var high in new[] { false, true })
			{
				var byValue = new Dictionary<int, Card>();
				foreach (var c in nat)
				{
					var v = c.Rank != CardRank.Ace ? (int)c.Rank : aces == 2 ? (byValue.ContainsKey(1) ? 14 : 1) : high ? 14 : 1;
					if (byValue.ContainsKey(v))
						return null;
					byValue[v] = c;
				}
				var min = byValue.Keys.Min();
				var max = byValue.Keys.Max();
				var gaps = max - min + 1 - nat.Count;
				if (gaps > (wild == null ? 0 : 1) || (wild != null && gaps == 0 && max - min == 13))
					continue;
				var list = new List<Card>();
				for (var v = min; v <= max; ++v)
					list.Add(byValue.ContainsKey(v) ? byValue[v] : wild);
				if (wild != null && gaps == 0)
					list.Insert(max < 14 ? list.Count : 0, wild);
				return list;
			}
			return null;
		}
	}
}
