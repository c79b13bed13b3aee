using System;
using UnityEngine;
using UnityEngine.UI;

namespace BelveTo.UI
{
	/// <summary>
	/// The child toggles as radio buttons: the one turned on is raised by OnChanged.
	/// </summary>
	public class RadioGroup : MonoBehaviour
	{
		public event Action<Toggle> OnChanged;

		Toggle[] toggles;

		protected Toggle[] Toggles
		{
			get
			{
				if (toggles == null)
				{
					toggles = gameObject.GetComponentsInChildren<Toggle>(true);
					foreach (var toggle in toggles)
					{
						toggle.onValueChanged.AddListener(on => { if (on) Select(toggle); });
					}
				}
				return toggles;
			}
		}

		void Awake()
		{
			_ = Toggles;
		}

		void Select(Toggle selected)
		{
			foreach (var toggle in Toggles)
			{
				if (toggle != selected)
				{
					toggle.isOn = false;
				}
			}
			Raise(selected);
		}

		protected virtual void Raise(Toggle toggle)
		{
			OnChanged?.Invoke(toggle);
		}

		/// <summary>
		/// Turns the first toggle on and raises OnChanged for it, even when it was on already.
		/// </summary>
		public void ResetToggles()
		{
			var first = Toggles[0];
			if (first.isOn)
			{
				Select(first);
			}
			else
			{
				first.isOn = true;
			}
		}
	}
}
