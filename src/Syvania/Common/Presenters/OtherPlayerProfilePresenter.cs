/*
 * Drives the window for another player's profile. It loads that player's profile through the
 * shared other-profile service, redraws on each update, and handles the send-message, friendship
 * and blacklist actions. The constructor subscribes to the service and starts the download. Open
 * subscribes to the window's three action events, and Close removes them together with the service
 * handler. Sending a message and blacklisting require VIP status on the profile from
 * GetMyProfileService; otherwise a notice offers the subscription window. The friendship and
 * blacklist requests ask for confirmation first, and their backend errors map known codes to
 * localized messages.
 */
using Syvania.Common.Models;
using Syvania.Common.Services;
using Syvania.Common.UI;
using UnityEngine;
using Syvania.Common.Backend;
using Syvania.Common.Backend.BackendModels;
using PlayFab.Json;
using Utils;

namespace Syvania.Common.Presenters {
	public class OtherPlayerProfilePresenter : IPlayerProfilePresenter {
		#region Fields
		private IOtherPlayerProfileService playerProfileService;
		private OtherPlayerProfileWindow view;
		private string userId;
		/// <summary>
		/// Null until a profile for userId arrives; the send-message action waits on it.
		/// </summary>
		private PlayerProfile otherPlayerProfile;
		#endregion

		#region Constructors
		public OtherPlayerProfilePresenter(OtherPlayerProfileWindow view, string userId) {
			this.view = view;
			this.userId = userId;
			playerProfileService = ServiceController.Instance.GetOtherProfileService();
			playerProfileService.PlayerProfileUpdated += ProfileService_ProfileChanged;
			// Takes the profile the shared service holds now only when it is this player's; it is
			// replaced when PlayerProfileUpdated fires.
			var profile = playerProfileService.PlayerProfile;
			otherPlayerProfile = profile != null && profile.UserId == userId ? profile : null;
			// The downloaded profile comes back through PlayerProfileUpdated.
			playerProfileService.DownloadProfile(userId);
		}
		#endregion

		#region Public

		public void AvatarClicked() {
			
		}

		public void Open()
		{
			view.SendMessageClicked += OnSendMessageClicked;
			view.AskFriendshipClicked += View_AskFriendshipClicked;
			view.AddToBlacklistClicked += View_AddToBlacklistClicked;
		}

		public void Close()
		{
			view.AskFriendshipClicked -= View_AskFriendshipClicked;
			view.AddToBlacklistClicked -= View_AddToBlacklistClicked;
			playerProfileService.PlayerProfileUpdated -= ProfileService_ProfileChanged;
			view.SendMessageClicked -= OnSendMessageClicked;
			otherPlayerProfile = null;
		}

		public void LikeClicked()
		{
			view.AskLike();
		}

		public void MakeGift()
		{
		}
		#endregion

		#region Private
		private void ProfileService_ProfileChanged(PlayerProfile playerProfile) {
			Debug.Log(this.GetType().Name + " ProfileChanged");
			// Stores the reported profile as it is, without checking its UserId against userId,
			// then redraws the window with it.
			this.otherPlayerProfile = playerProfile;
			view.Refresh(playerProfile);
		}

		private void OnSendMessageClicked()
		{
			IPlayerProfileService profile = ServiceController.Instance.GetMyProfileService();
			// VIP status on the profile held by GetMyProfileService gates this feature.
			if (profile.PlayerProfile.VipStatus)
			{
				// The receiver is known once this player's profile has arrived.
				if (otherPlayerProfile != null)
				{
					view.OpenSendMessage(otherPlayerProfile);
				}
			}
			else
			{
				// For a non-VIP player, Ok on the notice opens the subscription window and Cancel
				// does nothing.
				view.MenuManager.ShowMessageBox(L10nMessages.VipOnlyFeature(), MessageWindowButtons.OkCancel,
					result =>
					 {
						 if (result == MessageWindowResult.Ok) {
							 view.MenuManager.OpenWindow("VipSubscriptionWindow");
						 }
				 });
			}

		}

		private void View_AskFriendshipClicked()
		{
			view.MenuManager.ShowMessageBox(Localization.Translate(L10nKeys.confirm_request_friendship), MessageWindowButtons.OkCancel, ConfirmFriendshipRequestResult);
		}

		private void ConfirmFriendshipRequestResult(MessageWindowResult result)
		{
			if (result == MessageWindowResult.Ok)
			{
				// Uses the userId passed to the constructor, which is known before the profile arrives.
				AskFriendshipRequest request = new AskFriendshipRequest() { UserId = userId };
				BackendAPI.AskFriendship(request, OnAskFriendResult, OnError);
			}
		}

		private void OnError(BackendError error)
		{
			
			// Shared by the friendship and blacklist requests. Known codes get localized text and
			// any other code shows the backend message as it is. Every error is also logged as
			// JSON.
			switch (error.ErrorCode)
			{
				case (int)BackendErrorCode.AlreadyFollower:				
					view.MenuManager.ShowMessageBox(Localization.Translate(L10nKeys.friendship_request_already_sent), MessageWindowButtons.Ok, null);
					break;
				case (int)BackendErrorCode.FriendsAlready:
					view.MenuManager.ShowMessageBox(Localization.Translate(L10nKeys.user_is_already_friend), MessageWindowButtons.Ok, null);
					break;
				case (int)BackendErrorCode.InBlackListAlready:
					view.MenuManager.ShowMessageBox(Localization.Translate(L10nKeys.user_is_already_in_blacklist), MessageWindowButtons.Ok, null);
					break;
				default:
					view.MenuManager.ShowMessageBox(error.Message, MessageWindowButtons.Ok, null);
					break;
			}			
			Debug.LogError(JsonWrapper.SerializeObject(error));
		}

		private void OnAskFriendResult(AskFriendshipResult result)
		{
			view.MenuManager.ShowMessageBox(Localization.Translate(L10nKeys.friendship_request_sent), MessageWindowButtons.Ok, null);
		}

		private void View_AddToBlacklistClicked()
		{
			IPlayerProfileService profile = ServiceController.Instance.GetMyProfileService();
			// Only VIP players reach the confirmation; others get the same subscription offer as
			// for sending a message.
			if (profile.PlayerProfile.VipStatus)
			{
				view.MenuManager.ShowMessageBox(Localization.Translate(L10nKeys.confirm_add_to_blacklist), MessageWindowButtons.OkCancel, OnBlackListAddConfirm);
			}
			else
			{
				view.MenuManager.ShowMessageBox(L10nMessages.VipOnlyFeature(), MessageWindowButtons.OkCancel,
					result =>
					 {
						 if (result == MessageWindowResult.Ok)
						 {
							 view.MenuManager.OpenWindow("VipSubscriptionWindow");
						 }
					 });
			}
			
		}

		private void OnBlackListAddConfirm(MessageWindowResult result)
		{			
			if (result == MessageWindowResult.Ok)
			{
				// Uses the constructor's userId, so blacklisting works before the profile has
				// loaded.
				AddToBlackListRequest request = new AddToBlackListRequest() { UserId = userId };
				BackendAPI.AddToBlacklist(request, OnAddToBlacklist, OnError);
			}
		}

		private void OnAddToBlacklist(BackendResultCommon obj)
		{
			view.MenuManager.ShowMessageBox(Localization.Translate(L10nKeys.user_added_to_blacklist), MessageWindowButtons.Ok, null);
		}
		#endregion

		public void Hide()
		{
			
		}

		public void Show()
		{
		}
	}
}
