/*
 * Base type for frames that are opened through the FrameController singleton: StartFrame passes a
 * frame and an optional argument to OpenFrame. The visibility, active and sorting properties can
 * be set only from inside the assembly.
 */
using Syvania.Common.UI;
using PlayFab.Internal;
using UnityEngine;

namespace Syvania.Common {
	public class FramePresenter {
		protected bool isVisible = false;
		public FramePresenter() {
		}
		public bool DisableUnderneath {
			get;			
			internal set;
		}
		public bool IsActive {
			get;
			internal set;
		}
		public int SortingOrder {
			get;
			internal set;
		}
		public void StartFrame(FramePresenter frame, object obj = null) {
			SingletonMonoBehaviour<FrameController>.instance.OpenFrame(frame, obj);
		}
	}
}
