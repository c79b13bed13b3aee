/*
 * Class with only an empty constructor and no state or behaviour.
 */
using Syvania.Common.UI;
using UnityEngine;

namespace Syvania.Common.Presenters {
	public class RankingPresenter {
		

		public RankingPresenter()
		{
			
		}
	}
}
