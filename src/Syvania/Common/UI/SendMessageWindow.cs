/*
 * Hands sending to the presenter passed to Open, which reads the typed text through Message; each
 * Open empties the field first, and errors appear in an OK-only message box.
 */
using Syvania.Common.Presenters;
using UnityEngine.UI;

namespace Syvania.Common.UI
{
	/// <summary>
	/// A message to one player, sent by the SendMessagePresenter it is opened with.
	/// </summary>
	public class SendMessageWindow : WindowBase
	{
		public InputField MessageInputField;
		public Button SendButton;

		private SendMessagePresenter presenter;

		public string Message
		{
			get { return MessageInputField.text; }
		}

		protected override void OnSetup()
		{
			base.OnSetup();
			// The presenter is read when clicked, so the button reaches the one set by the latest
			// Open.
			SendButton.onClick.AddListener(() => presenter.SendButtonClicked());
		}

		public void Open(SendMessagePresenter presenter)
		{
			this.presenter = presenter;
			MessageInputField.text = string.Empty;
			Open();
		}

		public void ShowError(string message)
		{
			MenuManager.ShowMessageBox(message, MessageWindowButtons.Ok, null);
		}
	}
}
