/*
 * A notification model that acts by running against a given NotificationController.
 */
namespace Syvania.Common.PModels
{
    public interface INotificationPModel
    {
        void Run(NotificationController notificationController);
    }
}
