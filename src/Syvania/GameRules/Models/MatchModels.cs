using System.Collections.Generic;

namespace Syvania.GameRules.Models
{
	public class MatchPlayer
	{
		public int Id;
		public string UserId;
		public string NickName;
		public int TeamId;
		public bool IsBot;
	}

	public class MatchStartInfo
	{
		public List<MatchPlayer> Players = new List<MatchPlayer>();
		// A TurnTimeOption value; any other value means no turn timer.
		public int TrunInterval;
	}

	// Stock is the whole deck in dealing order: Stock[0] is the first card dealt.
	public class RoundStartInfo
	{
		public List<Card> Stock = new List<Card>();
		public int CardsNumber;
		public List<int> DistributionOrder = new List<int>();
	}

	// The table for a spectator: every card of the round is in stock (the stock's own cards first, in
	// drawing order); the other lists and maps hold ids.
	public class GameFullInfo
	{
		public MatchStartInfo matchStartInfo;
		public List<Card> stock = new List<Card>();
		public Dictionary<int, List<int>> hands = new Dictionary<int, List<int>>();
		public Dictionary<int, List<int>> pots = new Dictionary<int, List<int>>();
		public List<int> discardPile = new List<int>();
		public Dictionary<int, TeamFullInfo> teamsFullInfo = new Dictionary<int, TeamFullInfo>();
	}

	public class TeamFullInfo
	{
		public Dictionary<int, List<int>> runs = new Dictionary<int, List<int>>();
		public TableResult tableResult;
	}
}
