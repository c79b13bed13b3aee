/*
 * Rank of type Score whose daily, monthly and global settings use fixed names such as DailyScore.
 * Because the base constructor calls SetGlobal, this override runs first, so the rank starts at
 * GlobalScore.
 */
using UnityEngine;

namespace Syvania.Common.Ranks {
	public class CommonRank : Rank {
		public CommonRank() : base("Score")
		{
			RankName = "rank_name_common";
		}

		public override void SetDaily() {
			CurrentRank = "DailyScore";
		}

		public override void SetMonthly() {
			CurrentRank = "MonthlyScore";
		}

		public override void SetGlobal() {
			CurrentRank = "GlobalScore";
		}
	}
}
