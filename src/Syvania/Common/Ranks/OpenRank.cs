/*
 * Rank of type Open with its rank-name key; CurrentRank starts as OpenGlobal.
 */
using UnityEngine;

namespace Syvania.Common.Ranks {
	public class OpenRank : Rank
	{
		public OpenRank() : base("Open")
		{
			RankName = "rank_name_open";
		}
	}
}
