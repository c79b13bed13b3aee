using System.Collections.Generic;
using PlayFab.Internal;
using UnityEngine;

namespace Syvania.Common.UI {
	/// <summary>
	/// Keeps the stack of open frames: each frame opened goes one sorting order above the top open one.
	/// </summary>
	public class FrameController : SingletonMonoBehaviour<FrameController> {
		private readonly List<FramePresenter> frames = new List<FramePresenter>();

		public void OpenFrame(FramePresenter frame, object obj) {
			this.frames.RemoveAll(f => f == frame || !f.IsActive);
			frame.SortingOrder = this.frames.Count == 0 ? 1 : this.frames[this.frames.Count - 1].SortingOrder + 1;
			frame.IsActive = true;
			frame.DisableUnderneath = true;
			this.frames.Add(frame);
			Debug.Log("FrameController.OpenFrame: " + frame.GetType().Name + " order " + frame.SortingOrder + " (" + obj + ")");
		}

		// The controller outlives scene loads; the frames of the old scene don't.
		private void OnLevelWasLoaded(int level) {
			this.frames.Clear();
		}
	}
}
