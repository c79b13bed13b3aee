/*
 * Rank of type Closed with the closed rank-name key; CurrentRank starts as ClosedGlobal.
 */
using UnityEngine;

namespace Syvania.Common.Ranks {
	public class ClosedRank : Rank {
		public ClosedRank() : base("Closed")
		{
			RankName = "rank_name_closed";
		}
	}
}
