/*
 * Rank names are built by appending Global, Monthly or Daily to RankType, and the Set methods pick
 * one of them as CurrentRank. The constructor starts at Global by calling the virtual SetGlobal,
 * so a subclass override runs before the subclass constructor body.
 */
using UnityEngine;

namespace Syvania.Common.Ranks {
	public class Rank {
		public string RankName;
		public string RankType;

		public Rank(string rankType)
		{
			RankType = rankType;
			SetGlobal();
		}

		public string Global {
			get {
				return RankType + "Global";
			}
		}

		public string Monthly {
			get {
				return RankType + "Monthly";
			}
		}

		public string Daily {
			get {
				return RankType + "Daily";
			}
		}

		public string CurrentRank {
			get;
			internal set;
		}

		public virtual void SetGlobal()
		{
			CurrentRank = Global;
		}

		public virtual void SetMonthly()
		{
			CurrentRank = Monthly;
		}

		public virtual void SetDaily()
		{
			CurrentRank = Daily;
		}		
	}

}
