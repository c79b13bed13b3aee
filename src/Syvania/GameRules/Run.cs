using System.Collections.Generic;

namespace Syvania.GameRules
{
	// A team's meld; Cards are kept in the order Rules sorted them.
	public class Run
	{
		public int Id;
		public List<Card> Cards = new List<Card>();
		public RunType Type;
	}
}
