/*
 * Rank of type Royal with its rank-name key; CurrentRank starts as RoyalGlobal.
 */
using UnityEngine;

namespace Syvania.Common.Ranks {
	public class RoyalRank : Rank
	{
		public RoyalRank() : base("Royal")
		{
			RankName = "rank_name_royal";
		}
	}
}
