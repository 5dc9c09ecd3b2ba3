using Firebase.Iid;
using ZenleNia;
using ZenleNia.Logging;

namespace VallaVel
{
    /// <summary>
    /// Firebase registers the app by itself; this logs the token it was given.
    /// </summary>
    public class NotificationService : INotificationService
    {
        public void RegisterForPushNotifications()
        {
            Logger.Debug("Push notifications token: " + FirebaseInstanceId.Instance?.Token);
        }
    }
}
