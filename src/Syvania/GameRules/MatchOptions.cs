namespace Syvania.GameRules
{
	// The match's choices; PointsToWin 0 plays one round. TurnTime is a TurnTimeOption value, -1 for none.
	public class MatchOptions
	{
		public bool RuleSuper;
		public byte Difficulty;
		public byte NumberOfPlayers;
		public int PointsToWin;
		public byte GameType;
		public int TurnTime = -1;
	}
}
