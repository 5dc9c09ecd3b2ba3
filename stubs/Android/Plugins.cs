// Stand-in for the Android parts of Plugin.CurrentActivity, Plugin.Permissions and Firebase
// (Xamarin.Firebase.Iid), not served here: the activity in front, the permission results an
// activity hands on, and the device's Firebase instance id and token, which it hands to the app's
// instance id services when it makes one.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;

namespace Plugin.CurrentActivity
{
	public interface ICurrentActivity
	{
		Activity Activity { get; set; }
		void Init(Application application);
	}

	public static class CrossCurrentActivity
	{
		public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

		/// <summary>Follows the activity created, started or resumed last.</summary>
		class CurrentActivityImplementation : ICurrentActivity, Application.IActivityLifecycleCallbacks
		{
			public Activity Activity { get; set; }

			public void Init(Application application)
			{
				application.RegisterActivityLifecycleCallbacks(this);
			}

			public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
			{
				Activity = activity;
			}

			public void OnActivityStarted(Activity activity)
			{
				Activity = activity;
			}

			public void OnActivityResumed(Activity activity)
			{
				Activity = activity;
			}

			public void OnActivityPaused(Activity activity)
			{
			}

			public void OnActivityStopped(Activity activity)
			{
			}

			public void OnActivityDestroyed(Activity activity)
			{
			}

			public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
			{
			}
		}
	}
}

namespace Plugin.Permissions
{
	public class PermissionsImplementation
	{
		public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

		/// <summary>
		/// Android answers a permission request here; the request stand-in (CrossPermissions) gets
		/// the user's answer from the device's settings, so nothing is waiting for it.
		/// </summary>
		public void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
		{
		}
	}
}

namespace Firebase.Iid
{
	public class FirebaseInstanceId : Java.Lang.Object
	{
		static readonly Lazy<FirebaseInstanceId> instance = new Lazy<FirebaseInstanceId>(() => new FirebaseInstanceId());

		/// <summary>
		/// A token of 152 URL-safe characters, made once for this app's run; as Firebase does with
		/// a new token, each service of the app with an INSTANCE_ID_EVENT filter is then told.
		/// </summary>
		readonly Lazy<string> token = new Lazy<string>(() =>
		{
			var bytes = new byte[114];
			System.Security.Cryptography.RandomNumberGenerator.Fill(bytes);
			Host.Post(() => Host.App.GetTypes()
				.Where(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains("com.google.firebase.INSTANCE_ID_EVENT")))
				.ToList().ForEach(t => ((FirebaseInstanceIdService)Activator.CreateInstance(t)).OnTokenRefresh()));
			return Convert.ToBase64String(bytes).Replace('+', '-').Replace('/', '_');
		});

		public static FirebaseInstanceId Instance { get { return instance.Value; } }
		public string Token { get { return token.Value; } }
	}

	public class FirebaseInstanceIdService : Service
	{
		public virtual void OnTokenRefresh()
		{
		}
	}
}
