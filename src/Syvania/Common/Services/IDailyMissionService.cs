/*
 * Exposes free and VIP daily mission lists, each with its own update event (the VIP event also
 * passes a bool), plus an argument-free UpdateService call.
 */
using Syvania.Common.Models;
using System;
using System.Collections.Generic;

namespace Syvania.Common.Services
{
    public interface IDailyMissionService
    {
        List<DailyMissionModel> FreeMissions { get; }
        List<DailyMissionModel> VipMissions { get; }

        event Action<List<DailyMissionModel>> FreeMissionsUpdated;
        event Action<List<DailyMissionModel>, bool> VipMissionsUpdated;


        void UpdateService();
    }
}
