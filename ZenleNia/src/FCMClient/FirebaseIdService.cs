/*
 * Android service bound to the Firebase instance-ID event; when the token is refreshed it reads
 * the current token and only writes it to the debug log.
 */
using Android.App;
using Android.Util;
using Firebase.Iid;

namespace FCMClient
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class FirebaseIdService : FirebaseInstanceIdService
    {
        const string TAG = "FirebaseIdService";

        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Log.Debug(TAG, "Refreshed token: " + refreshedToken);
        }
    }
}
