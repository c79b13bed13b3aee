/*
 * The local player's profile service: the current profile, a settable Gold amount, update and
 * failure events, and calls to download, save the avatar and save the profile.
 */
using Syvania.Common.Models;
using System;

namespace Syvania.Common.Services
{
    public interface IPlayerProfileService
    {
        PlayerProfile PlayerProfile { get; }

        int Gold { get; set; }

        event Action<PlayerProfile> PlayerProfileUpdated;

        event Action ProfileOperationFailed;

        void DownloadProfile();

        void SaveAvatar(string avatarId);

        void SaveProfile();
    }
}
