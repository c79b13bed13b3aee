using System.Collections.Generic;

namespace Syvania.GameRules
{
	public class Team
	{
		public int Id;
		public List<int> PlayerIds = new List<int>();
		/// <summary>
		/// A pot taken by one of the team's players this round.
		/// </summary>
		public bool PotTaken;
		/// <summary>
		/// The match score before the current round.
		/// </summary>
		public int Points;
	}
}
