using System.Collections.Generic;

namespace Syvania.GameRules
{
	/// <summary>
	/// The runs one team has on the table this round.
	/// </summary>
	public class RunGroup
	{
		public List<Run> Runs = new List<Run>();
	}
}
