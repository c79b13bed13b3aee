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

	// For a spectator: stock holds every card of the round (the stock's own first), the rest are ids.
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
