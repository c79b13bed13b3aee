using System;
using Syvania.Common.Backend;
using Syvania.Common.Backend.BackendModels;
using Syvania.Common.Models;
using UnityEngine;

namespace Syvania.Common.Services
{
	/// <summary>
	/// The profile of the last player asked for.
	/// </summary>
	public class OtherPlayerProfileService : IOtherPlayerProfileService
	{
		public PlayerProfile PlayerProfile { get; private set; }

		public event Action<PlayerProfile> PlayerProfileUpdated;

		public event Action ProfileOperationFailed;

		public void DownloadProfile(string userId)
		{
			BackendAPI.GetProfile(new GetProfileRequest { UserId = userId }, result =>
			{
				PlayerProfile = result.Profile;
				PlayerProfileUpdated?.Invoke(PlayerProfile);
			}, error =>
			{
				Debug.LogError(GetType().Name + " " + error.Message);
				// The earlier player's profile is not this one's.
				PlayerProfile = null;
				PlayerProfileUpdated?.Invoke(PlayerProfile);
				ProfileOperationFailed?.Invoke();
			});
		}
	}
}
