using System;
using Syvania.Common.Backend;
using Syvania.Common.Backend.BackendModels;
using Syvania.Common.Models;
using UnityEngine;

namespace Syvania.Common.Services
{
	/// <summary>
	/// The signed-in player's profile (BackendAPI.UserId), downloaded through GetProfile.
	/// </summary>
	public class PlayerProfileService : IPlayerProfileService
	{
		public PlayerProfile PlayerProfile { get; private set; }

		public int Gold
		{
			get { return PlayerProfile == null ? 0 : PlayerProfile.Gold; }
			set { if (PlayerProfile != null) PlayerProfile.Gold = value; }
		}

		public event Action<PlayerProfile> PlayerProfileUpdated;

		public event Action ProfileOperationFailed;

		public void DownloadProfile()
		{
			// A profile kept from an earlier sign-in is not the new player's.
			if (PlayerProfile != null && PlayerProfile.UserId != BackendAPI.UserId)
			{
				PlayerProfile = null;
			}
			BackendAPI.GetProfile(new GetProfileRequest { UserId = BackendAPI.UserId }, result =>
			{
				PlayerProfile = result.Profile;
				PlayerProfileUpdated?.Invoke(PlayerProfile);
			}, OnError);
		}

		/// <summary>
		/// The backend has no avatar function: the choice is kept in the downloaded profile.
		/// </summary>
		public void SaveAvatar(string avatarId)
		{
			PlayerProfile.AvatarId = avatarId;
			SaveProfile();
		}

		public void SaveProfile()
		{
			PlayerProfileUpdated?.Invoke(PlayerProfile);
		}

		private void OnError(BackendError error)
		{
			Debug.LogError(GetType().Name + " " + error.Message);
			ProfileOperationFailed?.Invoke();
		}
	}
}
