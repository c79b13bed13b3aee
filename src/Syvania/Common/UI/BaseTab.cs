/*
 * A profile tab that fills each Text in Fields by reflection, reading the public PlayerProfile
 * field whose name equals that Text's GameObject name.
 */
using System.Collections;
using System.Linq;
using Syvania.Common.Models;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Syvania.Common.UI
{
	/// <summary>
	/// A profile tab. Each Text of Fields is named after the PlayerProfile field it shows.
	/// </summary>
	public class BaseTab : MonoBehaviour
	{
		public Text[] Fields;

		public virtual void Setup(WindowBase window)
		{
		}

		public void Show(PlayerProfile profile)
		{
			gameObject.SetActive(true);
			if (profile == null)
			{
				return;
			}
			foreach (var field in Fields)
			{
				// A Text whose name matches no public field of PlayerProfile gets null from
				// GetField, and this line then throws.
				field.text = Format(typeof(PlayerProfile).GetField(field.name).GetValue(profile));
			}
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		static string Format(object value)
		{
			if (value is bool)
			{
				return Localization.Translate((bool)value ? L10nKeys.vip_status_yes : L10nKeys.vip_status_no);
			}
			// Lists and arrays are joined with commas, e.g. a list of a and b shows "a, b";
			// strings are excluded because they are IEnumerable too.
			if (value is IEnumerable && !(value is string))
			{
				return string.Join(", ", ((IEnumerable)value).Cast<object>());
			}
			return value == null ? string.Empty : value.ToString();
		}
	}
}
