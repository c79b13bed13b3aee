/*
 * Keeps the profile window in step with the profile service returned by GetMyProfileService. The
 * constructor hides the content, subscribes to updates and draws at once any profile the service
 * already holds. It then asks for a fresh download, whose result arrives through the same handler.
 * Close unsubscribes. The avatar click opens the avatar chooser, and the other actions do nothing.
 */
using Syvania.Common.Models;
using Syvania.Common.Services;
using Syvania.Common.UI;
using UnityEngine;
using Syvania.Common.Backend;
using Syvania.Common.Backend.BackendModels;

namespace Syvania.Common.Presenters
{
	public class PlayerProfilePresenter : IPlayerProfilePresenter
	{
		#region Fields
		private IPlayerProfileService playerProfileService;
		private PlayerProfileWindow view;
		#endregion

		#region Constructors

		public PlayerProfilePresenter(PlayerProfileWindow view)
		{
			this.view = view;
			view.HideContent();
			playerProfileService = ServiceController.Instance.GetMyProfileService();
			playerProfileService.PlayerProfileUpdated += ProfileService_ProfileChanged;

			// Drawing the held profile first means the window is not left empty while the download
			// runs.
			if (playerProfileService.PlayerProfile != null)
				ProfileService_ProfileChanged(playerProfileService.PlayerProfile);

			playerProfileService.DownloadProfile();
		}
		#endregion

		#region Public

		public void Open()
		{
		}

		public void Close()
		{
			playerProfileService.PlayerProfileUpdated -= ProfileService_ProfileChanged;
		}

		public void Show()
		{
		}

		public void Hide()
		{
		}

		public void AvatarClicked()
		{
			view.OpenChooseAvatarWindow();
		}

		public void LikeClicked()
		{
		}

		public void MakeGift()
		{
		}
		#endregion

		#region Private
		private void ProfileService_ProfileChanged(PlayerProfile playerProfile) {
			Debug.Log(this.GetType().Name + " ProfileChanged");
			view.Refresh(playerProfile);
		}
		#endregion
	}
}
