/*
 * Single-call contract that starts push-notification registration.
 */
namespace ZenleNia
{
    public interface INotificationService
    {
        void RegisterForPushNotifications();
    }
}
