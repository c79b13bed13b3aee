using System;
using UnityEngine;
using UnityEngine.UI;

namespace Syvania.Common.UI
{
	/// <summary>
	/// The message box: its text and the buttons MessageWindowButtons names. A press closes it
	/// through its manager, then hands the result to the callback.
	/// </summary>
	public class MessageBoxView : MonoBehaviour
	{
		[SerializeField]
		Text messageText;

		[SerializeField]
		Button okButton;

		[SerializeField]
		Button cancelButton;

		IMessageBoxManager manager;
		Action<MessageWindowResult> callback;

		void Awake()
		{
			okButton.onClick.AddListener(() => Answer(MessageWindowResult.Ok));
			cancelButton.onClick.AddListener(() => Answer(MessageWindowResult.Cancel));
		}

		public void Show(IMessageBoxManager manager, string message, MessageWindowButtons buttons, Action<MessageWindowResult> callback)
		{
			this.manager = manager;
			this.callback = callback;
			messageText.text = message;
			okButton.gameObject.SetActive(buttons == MessageWindowButtons.Ok || buttons == MessageWindowButtons.OkCancel);
			cancelButton.gameObject.SetActive(buttons == MessageWindowButtons.Cancel || buttons == MessageWindowButtons.OkCancel);
			gameObject.SetActive(true);
			transform.SetAsLastSibling();
		}

		void Answer(MessageWindowResult result)
		{
			var answered = callback;
			callback = null;
			manager.CloseMessageBox(this);
			answered?.Invoke(result);
		}
	}
}
