using System.Collections.Generic;

namespace Syvania.GameRules
{
	public class Team
	{
		public int Id;
		public List<int> PlayerIds = new List<int>();
		public bool PotTaken; // this round
		public int Points; // the match score before the round
	}
}
