/*
 * Tests the game rule engine directly: New builds a two-player game in which each player is their
 * own team and wires it to a Rec proxy for IGameApplication, so every dispatch is recorded by
 * method name and arguments instead of being sent. Scenarios overwrite hands, piles and run groups
 * with cards parsed from two-character codes, then call request methods as the current player. The
 * outcome is read from the latest recorded call of a given name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Syvania.GameRules;
using Syvania.GameRules.Codes;
using Syvania.GameRules.GameRules;
using Syvania.GameRules.GameTypes;
using Syvania.GameRules.Models;
using Utils;
using Xunit;

/// <summary>
/// Each interface call is recorded and answered with null; Last gives the arguments of the latest
/// call of that name, or null when there was none, which the pots test uses as its loop condition.
/// </summary>
public class Rec : DispatchProxy
{
	public List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();
	protected override object Invoke(MethodInfo m, object[] a) { Calls.Add(new KeyValuePair<string, object[]>(m.Name, a)); return null; }
	public object[] Last(string name) => Calls.LastOrDefault(c => c.Key == name).Value;
}

public class GameRulesTests
{
	static int next = 500;
	/// <summary>
	/// Rank is the first letter's position in the string plus one, so A is 1, T is 10 and K is 13;
	/// suit is the second letter's position in HDCS plus one, so 9D has suit 2.
	/// </summary>
	static Card C(string s) => s == "J*" ? new Card { Id = next++, Suit = CardSuit.Joker }
		: new Card { Id = next++, Rank = (CardRank)("A23456789TJQK".IndexOf(s[0]) + 1), Suit = (CardSuit)("HDCS".IndexOf(s[1]) + 1) };
	static List<Card> L(string s) => s.Split(' ').Select(C).ToList();
	static List<int> Ids(List<Card> c) => c.Select(x => x.Id).ToList();
	static GameTypeModel T(GameTypeCode type) => new GameTypeFactory().GetGameTypeModel((int)type);

	/// <summary>
	/// Check gives null for a rejected set, reported here as None; for an accepted set, the clean
	/// flag must match the expected value.
	/// </summary>
	static RunType Kind(Rules r, string cards, bool clean = true)
	{
		RunType t; bool c; L10nKeys? e;
		var s = r.Check(L(cards), out t, out c, out e);
		Assert.True(s == null || c == clean, cards);
		return s == null ? RunType.None : t;
	}

	static (Game, Rec) New(GameTypeCode type, int points = 0)
	{
		var app = DispatchProxy.Create<IGameApplication, Rec>();
		var ps = Enumerable.Range(0, 2).Select(i => new MatchPlayer { Id = i, TeamId = i }).ToList();
		var g = new Game(app, T(type), new MatchOptions { NumberOfPlayers = 2, PointsToWin = points }, ps, 7);
		g.StartMatch();
		return (g, (Rec)app);
	}

	/// <summary>
	/// Takes the first card from the stock and keeps it rather than discarding it, then returns the
	/// id of the player whose turn it is.
	/// </summary>
	static int Draw(Game g)
	{
		var p = g.Players.Current;
		g.TakeStockRequest(p);
		g.Decision0Request(p, false);
		return p;
	}

	static void Said(Rec rec, L10nKeys key) => Assert.Equal(Localization.Translate(key), rec.Last("SendMessageToPlayer")[1]);

	[Fact]
	public void RunKindsAndWildcards()
	{
		var italian = new Rules(T(GameTypeCode.Italian));
		// Order does not matter and the ace ranks both low and high, but KS AS 2S is not clean;
		// three of a kind is no run in Italian, though Open accepts one with a joker.
		Assert.Equal(RunType.Plain, Kind(italian, "3H 5H 4H"));
		Assert.Equal(RunType.Plain, Kind(italian, "QS KS AS"));
		Assert.Equal(RunType.Plain, Kind(italian, "AS 2S 3S"));
		Assert.Equal(RunType.Plain, Kind(italian, "KS AS 2S", false));
		Assert.Equal(RunType.Plain, Kind(italian, "3H J* 5H", false));
		Assert.Equal(RunType.None, Kind(italian, "5H 5S 5D"));
		Assert.Equal(RunType.Plain, Kind(new Rules(T(GameTypeCode.Open)), "5H 5S J*", false));
		// A run may hold only one wildcard: two jokers are rejected, and two deuces give their own
		// error.
		Assert.Equal(RunType.None, Kind(italian, "3H J* J* 6H"));
		RunType t; bool c; L10nKeys? e;
		Assert.Null(italian.Check(L("3H 2S 2C 6H"), out t, out c, out e));
		Assert.Equal(L10nKeys.two_deuces_are_not_allowed, e);
		Assert.Equal(RunType.Clean, Kind(italian, "3H 4H 5H 6H 7H 8H 9H"));
		Assert.Equal(RunType.Dirty, Kind(italian, "3H 4H 5H 2C 7H 8H 9H", false));
		var royal = new Rules(T(GameTypeCode.Royal));
		// A full thirteen-card suit is only Clean in Italian but Run500 in Royal, and Run1000 with
		// the ace at both ends.
		Assert.Equal(RunType.Clean, Kind(italian, "AH 2H 3H 4H 5H 6H 7H 8H 9H TH JH QH KH"));
		Assert.Equal(RunType.Run500, Kind(royal, "AH 2H 3H 4H 5H 6H 7H 8H 9H TH JH QH KH"));
		Assert.Equal(RunType.Run1000, Kind(royal, "AH 2H 3H 4H 5H 6H 7H 8H 9H TH JH QH KH AH"));
	}

	[Fact]
	public void Points()
	{
		Assert.Equal(new[] { 30, 20, 15, 10, 10, 5, 5 }, L("J* 2S AS 8D KH 7C 3C").Select(Rules.Points));
		// 245 is the seven cards' 45 points (five at 5 and two at 10) plus 200 for a clean run.
		Assert.Equal(245, Rules.Points(new Run { Cards = L("3H 4H 5H 6H 7H 8H 9H"), Type = RunType.Clean }));
		Assert.Equal(1000 + 15 * 2 + 20 + 5 * 5 + 10 * 6, Rules.Points(new Run { Cards = L("AH 2H 3H 4H 5H 6H 7H 8H 9H TH JH QH KH AH"), Type = RunType.Run1000 }));
	}

	[Fact]
	public void ClosingConditions()
	{
		var (g, rec) = New(GameTypeCode.Royal);
		var p = Draw(g);
		var team = g.Teams.First(t => t.PlayerIds.Contains(p));
		team.PotTaken = true;
		g.Hands[p].Cards = L("J*");
		g.DiscardRequest(p, g.Hands[p].Cards[0].Id);
		Said(rec, L10nKeys.you_dont_have_clean_buraco);
		var run = new Run { Id = 90, Type = RunType.Dirty, Cards = L("3H 4H 5H J* 7H 8H 9H") };
		g.RunGroups[team.Id].Runs.Add(run);
		g.DiscardRequest(p, g.Hands[p].Cards[0].Id);
		Said(rec, L10nKeys.you_dont_have_clean_buraco);
		run.Type = RunType.Clean;
		g.DiscardRequest(p, g.Hands[p].Cards[0].Id);
		// With a clean run in place, the lone card is refused for being a wildcard; a king then
		// closes.
		Said(rec, L10nKeys.you_cant_leave_with_wildcard);
		g.Hands[p].Cards = L("KS");
		g.DiscardRequest(p, g.Hands[p].Cards[0].Id);
		var end = (MatchResultModel)rec.Last("MatchEnd_Dispatch")[0];
		var mine = end.TeamRoundResults.First(r => r.TeamId == team.Id);
		var theirs = end.TeamRoundResults.First(r => r.TeamId != team.Id);
		// 70 is the run's cards (four at 5, two at 10 and the joker's 30); 200 is the clean buraco
		// and 100 the close, summed to 370.
		Assert.Equal(new[] { 70, 200, 100, 0, 0, 370 }, new[] { mine.RunPoints, mine.BuracoPoints, mine.ClosingPoints, mine.PotPoints, mine.HandPoints, mine.TotalPoints });
		// The other team never took its pot, so it loses 100, and it also loses its hand's card
		// points.
		Assert.Equal(-100, theirs.PotPoints);
		Assert.Equal(-g.Hands[1 - p].Cards.Sum(Rules.Points), theirs.HandPoints);
		Assert.Equal(MatchResultCode.Win, end.PlayerMatchResults.First(r => r.PlayerId == p).Result);

		// Italian closes with a dirty buraco too.
		(g, rec) = New(GameTypeCode.Italian);
		p = Draw(g);
		team = g.Teams.First(t => t.PlayerIds.Contains(p));
		team.PotTaken = true;
		g.RunGroups[team.Id].Runs.Add(new Run { Id = 90, Type = RunType.Dirty, Cards = L("3H 4H 5H J* 7H 8H 9H") });
		g.Hands[p].Cards = L("KS");
		g.DiscardRequest(p, g.Hands[p].Cards[0].Id);
		Assert.Equal(100, ((MatchResultModel)rec.Last("MatchEnd_Dispatch")[0]).TeamRoundResults.First(r => r.TeamId == team.Id).ClosingPoints);
	}

	[Fact]
	public void MeldThatMakesTheFirstBuracoIsTakenAndTheLastCardCloses()
	{
		var (g, rec) = New(GameTypeCode.Royal);
		var p = Draw(g);
		var team = g.Teams.First(t => t.PlayerIds.Contains(p));
		team.PotTaken = true;
		g.RunGroups[team.Id].Runs.Add(new Run { Id = 90, Type = RunType.Plain, Cards = L("3H 4H 5H 6H 7H 8H") });
		g.Hands[p].Cards = L("9H KS");
		// Adding 9H makes the six-card plain run seven long, a buraco, leaving one king to
		// discard.
		g.MeldExistingRequest(p, Ids(g.Hands[p].Cards.Take(1).ToList()), 90);
		g.DiscardRequest(p, g.Hands[p].Cards.Single().Id);
		Assert.Equal(100, ((MatchResultModel)rec.Last("MatchEnd_Dispatch")[0]).TeamRoundResults.First(r => r.TeamId == team.Id).ClosingPoints);
	}

	[Fact]
	public void Pots()
	{
		var (g, rec) = New(GameTypeCode.Italian);
		var p = Draw(g);
		g.Hands[p].Cards = L("3H 4H 5H");
		g.MeldNewRequest(p, Ids(g.Hands[p].Cards));
		Assert.Equal(new object[] { p, 0 }, rec.Last("TakePot_Dispatch"));
		Assert.Equal(11, g.Hands[p].Cards.Count);
		g.Hands[p].Cards = L("6H 7H 8H");
		g.MeldNewRequest(p, Ids(g.Hands[p].Cards));
		Said(rec, L10nKeys.you_have_only_one_card_in_hand);
		for (var i = 0; i < 300 && rec.Last("MatchEnd_Dispatch") == null; i++)
		{
			var c = g.Players.Current;
			g.TakeStockRequest(c);
			g.DiscardRequest(c, g.Hands[c].Cards[0].Id);
		}
		Assert.Equal(new object[] { 1 }, rec.Last("MovePotToStock_Dispatch"));
		var end = (MatchResultModel)rec.Last("MatchEnd_Dispatch")[0];
		// Player p's team sorts first; it took its pot and scores 0, while the other team loses
		// 100.
		Assert.Equal(new[] { 0, -100 }, end.TeamRoundResults.OrderBy(r => r.TeamId != p).Select(r => r.PotPoints));
	}

	[Fact]
	public void FirstCardDecision()
	{
		var (g, rec) = New(GameTypeCode.Italian);
		var info = (RoundStartInfo)rec.Last("SetupRound_Dispatch")[0];
		var p = g.Players.Current;
		// The stock lists cards in dealing order: index 1 is the first card of the second player
		// in distribution order, 44 opens the discard pile, and 45 and 46 are the next draws.
		Assert.Equal(p, info.DistributionOrder[0]);
		Assert.Same(info.Stock[1], g.Hands[info.DistributionOrder[1]].Cards[0]);
		Assert.Same(info.Stock[44], g.DiscardPile.Top);
		g.DiscardRequest(p, g.Hands[p].Cards[0].Id);
		Said(rec, L10nKeys.you_should_take_card);
		g.TakePileRequest(p);
		Assert.Null(rec.Last("TakeFromPile_Dispatch"));
		g.TakeStockRequest(p);
		Assert.Same(info.Stock[45], rec.Last("Take0FromStock_Dispatch")[1]);
		g.Decision0Request(p, true);
		Assert.Same(info.Stock[45], g.DiscardPile.Top);
		g.TakeStockRequest(p);
		Assert.Same(info.Stock[46], rec.Last("TakeFromStock_Dispatch")[1]);
		Assert.Equal(12, g.Hands[p].Cards.Count);
	}

	[Fact]
	public void ClosedPile()
	{
		var (g, rec) = New(GameTypeCode.Closed);
		Assert.Empty(g.DiscardPile.Cards);
		var p = Draw(g);
		g.DiscardRequest(p, g.Hands[p].Cards[0].Id);
		var q = g.Players.Current;
		g.TakePileRequest(q);
		Assert.Null(rec.Last("TakeFromPile_Dispatch"));
		g.DiscardPile.Cards = L("9D 5H");
		g.Hands[q].Cards = L("3H 4H KS");
		// Melding from the pile puts 5H into the run with 3H and 4H and moves the rest of the
		// pile, 9D, into the hand, emptying the pile.
		g.MeldNewFromPileRequest(q, Ids(g.Hands[q].Cards.Take(2).ToList()));
		Assert.Equal("3 of Hearts,4 of Hearts,5 of Hearts", string.Join(",", ((Run)rec.Last("CreateRunFromPile_Dispatch")[1]).Cards));
		Assert.Equal("King of Spades,9 of Diamonds", string.Join(",", g.Hands[q].Cards));
		Assert.Empty(g.DiscardPile.Cards);

		(g, rec) = New(GameTypeCode.Italian);
		p = Draw(g);
		g.DiscardRequest(p, g.Hands[p].Cards[0].Id);
		q = g.Players.Current;
		g.DiscardPile.Cards = L("QD");
		g.TakePileRequest(q);
		// The card just taken from the pile, last in the hand, cannot be discarded in the same
		// turn.
		g.DiscardRequest(q, g.Hands[q].Cards.Last().Id);
		Said(rec, L10nKeys.you_cant_throw_the_same_card);
	}
}
