/*
 * Downloads another player's profile by user id, exposing the latest one and raising either an
 * updated or a failed event.
 */
using System;
using Syvania.Common.Models;

namespace Syvania.Common.Services
{
    public interface IOtherPlayerProfileService
    {
        PlayerProfile PlayerProfile { get; }

        event Action<PlayerProfile> PlayerProfileUpdated;

        event Action ProfileOperationFailed;

        void DownloadProfile(string userId);
    }
}
