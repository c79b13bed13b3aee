using System.Collections.Generic;

namespace Syvania.GameRules
{
	// The runs one team has on the table this round.
	public class RunGroup
	{
		public List<Run> Runs = new List<Run>();
	}
}
