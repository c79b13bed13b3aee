/*
 * Rank of type Stbl with its rank-name key; CurrentRank starts as StblGlobal.
 */
using UnityEngine;

namespace Syvania.Common.Ranks {
	public class StblRank : Rank
	{
		public StblRank() : base("Stbl")
		{
			RankName = "rank_name_STBL";
		}
	}
}
