namespace Syvania.Common.PModels
{
	/// <summary>
	/// Named by INotificationPModel.Run; nothing calls it.
	/// </summary>
	public class NotificationController
	{
	}
}
