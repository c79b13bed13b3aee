using System.Collections.Generic;

namespace Syvania.GameRules
{
	/// <summary>
	/// A team's meld; Cards are kept in the order Rules sorted them.
	/// </summary>
	public class Run
	{
		public int Id;
		public List<Card> Cards = new List<Card>();
		public RunType Type;
	}
}
