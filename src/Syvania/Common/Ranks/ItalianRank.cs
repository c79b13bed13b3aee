/*
 * Rank of type Italian with its rank-name key; CurrentRank starts as ItalianGlobal.
 */
using UnityEngine;

namespace Syvania.Common.Ranks {
	public class ItalianRank : Rank
	{
		public ItalianRank() : base("Italian")
		{
			RankName = "rank_name_italian";
		}
	}
}
