/*
 * Forwards a gift button's click to the presenter given to Open, clears that presenter when the
 * window closes, and shows errors in a message box with only an OK button.
 */
using Syvania.Common.Presenters;
using UnityEngine.UI;

namespace Syvania.Common.UI
{
	/// <summary>
	/// The gifts to choose from: each button's GameObject name is its gift id.
	/// </summary>
	public class MakeGiftWindow : WindowBase
	{
		public Button[] GiftButtons;

		private IMakeGiftPresenter presenter;

		protected override void OnSetup()
		{
			base.OnSetup();
			foreach (var button in GiftButtons)
			{
				var giftId = button.gameObject.name;
				// The presenter is read at click time, so clicks reach whichever presenter the
				// latest Open set.
				button.onClick.AddListener(() => presenter.SelectGift(giftId));
			}
		}

		public void Open(IMakeGiftPresenter presenter)
		{
			this.presenter = presenter;
			Open();
		}

		protected override void OnClose()
		{
			base.OnClose();
			presenter.Clear();
		}

		public void ShowError(string message)
		{
			MenuManager.ShowMessageBox(message, MessageWindowButtons.Ok, null);
		}
	}
}
