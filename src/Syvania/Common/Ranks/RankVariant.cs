/*
 * Class with only an empty constructor and no state or behaviour.
 */
using UnityEngine;

namespace Syvania.Common.Ranks {
	public class RankVariant {
		public RankVariant()
		{
		}
	}
}
