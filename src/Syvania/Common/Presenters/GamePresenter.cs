/*
 * Subclass of FramePresenter that adds no state or behaviour of its own.
 */
using Syvania.Common.UI;
using UnityEngine;

namespace Syvania.Common.Presenters
{
	public class GamePresenter : FramePresenter
	{
		public GamePresenter()
		{
		}
	}
}
