using System;
using UnityEngine.UI;

namespace Syvania.Common.UI
{
	/// <summary>
	/// The own profile's general tab; its avatar takes clicks.
	/// </summary>
	public class PlayerProfileGeneralView : ProfileTabView
	{
		public Button AvatarButton;

		public event Action AvatarClicked;

		public override void Setup(WindowBase window)
		{
			AvatarButton.onClick.AddListener(() => AvatarClicked?.Invoke());
		}
	}
}
