/*
 * Sends one message to the given player's profile through the backend. The send button builds the
 * request from the profile's user id and username plus the window's text. Success closes the
 * window, and a backend error is shown in it.
 */
using Syvania.Common.Backend;
using Syvania.Common.Backend.BackendModels;
using Syvania.Common.Models;
using Syvania.Common.UI;
using UnityEngine;

namespace Syvania.Common.Presenters {
	public class SendMessagePresenter {
		#region Fields

		private bool closed = false;
		private SendMessageWindow view;
		private PlayerProfile otherProfile;

		#endregion

		#region Constructors

		public SendMessagePresenter(SendMessageWindow view, PlayerProfile otherProfile)
		{
			this.view = view;
			this.otherProfile = otherProfile;
		}

		#endregion

		#region Public

		public void SendButtonClicked()
		{
			SendMessageRequest request = new SendMessageRequest() { ReceiverId = otherProfile.UserId, DisplayName = otherProfile.Username, Message = view.Message };
			BackendAPI.SendMessage(request, OnSendMessage, OnBackendError);
		}

		public void Clean()
		{

		}
		#endregion

		#region Private

		private void OnBackendError(BackendError error)
		{
			view.ShowError(error.Message);
		}

		private void OnSendMessage(SendMessageResult result)
		{
			view.Close();
		}
		#endregion
	}
}
