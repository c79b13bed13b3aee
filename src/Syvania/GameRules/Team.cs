using System.Collections.Generic;

namespace Syvania.GameRules
{
	public class Team
	{
		public int Id;
		public List<int> PlayerIds = new List<int>();
		// A pot taken by one of the team's players this round.
		public bool PotTaken;
		// The match score before the current round.
		public int Points;
	}
}
