using System.Collections.Generic;

namespace Syvania.GameRules.Models
{
	// A team's score while a round goes on: its runs' points and the match score before the round.
	public class TableResult
	{
		public int TeamId;
		public int Points;
		public int MatchPoints;

		public override string ToString() => Points + " (" + (MatchPoints + Points) + ")";
	}

	public class TeamRoundResult
	{
		public int TeamId;
		public int RunPoints;
		public int BuracoPoints;
		public int ClosingPoints;
		public int PotPoints;
		public int HandPoints;
		public int RoundPoints;
		public int TotalPoints;

		public override string ToString() =>
			$"runs {RunPoints}, buracos {BuracoPoints}, closing {ClosingPoints}, pot {PotPoints}, hand {HandPoints}: round {RoundPoints}, total {TotalPoints}";
	}

	public class RoundResultModel
	{
		public List<TeamRoundResult> TeamRoundResults = new List<TeamRoundResult>();
	}

	public class PlayerMatchResult
	{
		public int PlayerId;
		public MatchResultCode Result;
	}

	public class MatchResultModel
	{
		public List<TeamRoundResult> TeamRoundResults = new List<TeamRoundResult>();
		public List<PlayerMatchResult> PlayerMatchResults = new List<PlayerMatchResult>();
	}

	// Each player's result when a match stops before its end.
	public class MatchResults
	{
		public List<PlayerMatchResult> PlayerMatchResults = new List<PlayerMatchResult>();
	}
}
