namespace Syvania.Common.Models
{
	// Only named by IDailyMissionService; no mission is read here.
	public class DailyMissionModel
	{
	}
}
