/*
 * Rank of type X with its rank-name key; CurrentRank starts as XGlobal.
 */
using UnityEngine;

namespace Syvania.Common.Ranks {
	public class SyvaniaRank : Rank {

		public SyvaniaRank() : base("X")
		{
			RankName = "rank_name_syvania";
		}
	}
}
