using System;
using System.Collections.Generic;
using BelveTo.UI;
using UnityEngine.UI;

namespace Syvania.Common.UI
{
	/// <summary>
	/// A radio group raising the id of the toggle turned on: the ids given to SetupToggles, in
	/// child order, or else the toggle's index.
	/// </summary>
	public class RadioToggleGroup : RadioGroup
	{
		public new event Action<int> OnChanged;

		List<int> ids;

		public void SetupToggles(List<int> ids)
		{
			this.ids = ids;
		}

		protected override void Raise(Toggle toggle)
		{
			var index = Array.IndexOf(Toggles, toggle);
			OnChanged?.Invoke(ids == null ? index : ids[index]);
		}
	}
}
