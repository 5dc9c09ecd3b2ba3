/*
 * Boots the Android application: it installs the logger, tracks the foreground activity, starts
 * App Center, loads honorifics and profile preferences, registers navigation routes, then loads
 * configuration and creates the notification channel. OnCreate runs these steps in a fixed order.
 * InitializeResources needs ConfigurationManager to be injected first by TinyIoC's BuildUp.
 * setRoutes and InitializeResources are virtual, so subclasses can replace routes or resource
 * setup.
 */
using Android.App;
using ZenleNia;
using ZenleNia.Logging;
using Plugin.CurrentActivity;
using System;
using System.IO;
using System.Linq;
using TinyIoC;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using ZXing.Net.Mobile.Forms.Android;
using Firebase.Iid;
using Android.Gms.Common;

namespace VallaVel
{
    public class KickbackApplicationBase : Application, Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// The static constructor sets the logger before any member of the type runs, so logging
        /// works even before an instance exists.
        /// </summary>
        static KickbackApplicationBase()
        {
            Logger.SimpleLogger = new TheLogger();
        }

        /// <summary>
        /// The runtime calls this handle-wrapping constructor when it creates the Java application
        /// object, and it sets the logger again.
        /// </summary>
        public KickbackApplicationBase(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
          : base(handle, transfer)
        {
            Logger.SimpleLogger = new TheLogger();
        }

        /// <summary>
        /// This is the channel id used by CreateNotificationChannel, made internal so other classes
        /// in the assembly can use the same channel.
        /// </summary>
        internal static readonly string CHANNEL_ID = "default_notification_channel";
        internal static readonly int NOTIFICATION_ID = 100;

        public override void OnCreate()
        {
            base.OnCreate();

            // Init lets CrossCurrentActivity follow activities; the lifecycle callbacks below also
            // set its Activity directly.
            CrossCurrentActivity.Current.Init(this);

            // App Center starts only when the key resource is not blank, so a build with an empty
            // key runs without analytics or crash reporting.
            if (!string.IsNullOrWhiteSpace(GetString(Resource.String.app_center_api_key_android)))
            {
                AppCenter.Start(GetString(Resource.String.app_center_api_key_android),
                        typeof(Analytics), typeof(Crashes));
            }
            RegisterActivityLifecycleCallbacks(this);

            var honorifics = Resources.GetStringArray(Resource.Array.global_prefix_values);
            // Each entry of the resource array is parsed with Honorific.FromString, and the
            // resulting list replaces the controller's Honorifics.
            Singleton<UserController>.Instance.Honorifics = honorifics.Select(x => Honorific.FromString(x)).ToList();

            // Set Up Profile Preferences
            Singleton<ProfileController>.Instance.SetupPreferences(
                () => File.ReadAllText(GetFilePath()),
                newContent => File.WriteAllText(GetFilePath(), newContent));

            setRoutes();

            Platform.Init();

            InitializeResources();

            //Check if google services are available on the device
            if (ArePlayServicesAvailable())
            {
                // Create the notification channel

                CreateNotificationChannel();

            }
            // Because of the null-conditional operator, a missing Firebase instance logs the
            // prefix with an empty token instead of throwing.
            Logger.Debug("InstanceID token: " + FirebaseInstanceId.Instance?.Token);
        }

        /// <summary>
        /// This defaults to the current container, but InitializeResources calls
        /// TinyIoCContainer.Current directly.
        /// </summary>
        protected TinyIoCContainer Tiny { get; set; } = TinyIoCContainer.Current;

        public IConfigurationManager ConfigurationManager { get; set; }

        public virtual void InitializeResources()
        {
            // BuildUp fills settable properties such as ConfigurationManager from the container.
            // The next lines dereference ConfigurationManager, so this call must come first.
            TinyIoCContainer.Current.BuildUp(this);

            TinyIoCContainer.Current.BuildUp(ConfigurationManager);
            // The configuration is read before the string, color and settings managers are
            // initialized.
            ConfigurationManager.ReadConfiguration("Settings/configuration.json");
            ConfigurationManager.InitializeStringManager();
            ConfigurationManager.InitializeFormsColorManager();
            ConfigurationManager.InitializeSettingsManager();
        }


        public override void OnTerminate()
        {
            base.OnTerminate();

            UnregisterActivityLifecycleCallbacks(this);
        }

        public void OnActivityCreated(Activity activity, Android.OS.Bundle savedInstanceState)
        {
            // Only created, started and resumed update the current activity; the other callbacks
            // are empty, so the reference stays until another activity starts.
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityDestroyed(Activity activity)
        { }

        public void OnActivityPaused(Activity activity)
        { }

        public void OnActivityResumed(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState(Activity activity, Android.OS.Bundle outState)
        { }

        public void OnActivityStarted(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStopped(Activity activity)
        { }

        /// <summary>
        /// The read and write delegates for preferences both call this, so they always use the same
        /// KickbackPrefs file in the personal folder.
        /// </summary>
        private string GetFilePath()
        {
            return Path.Combine(System.Environment
                .GetFolderPath(System.Environment.SpecialFolder.Personal),
                "KickbackPrefs");
        }

        /// <summary>
        /// Each route maps a name to a factory for an Intent. The first eight use the application
        /// context, while security and activation_code use the context passed to the factory.
        /// </summary>
        public virtual void setRoutes() {
            Route.AddRoute("web", context => new Android.Content.Intent(Android.App.Application.Context, typeof(WebActivity)));
            Route.AddRoute("dashboard", context => new Android.Content.Intent(Android.App.Application.Context, typeof(DashboardActivity)));
            Route.AddRoute("card_entry", context => new Android.Content.Intent(Android.App.Application.Context, typeof(CardEntryActivity)));
            Route.AddRoute("login", context => new Android.Content.Intent(Android.App.Application.Context, typeof(LoginActivity)));
            Route.AddRoute("settings", context => new Android.Content.Intent(Android.App.Application.Context, typeof(SettingsActivity)));
            Route.AddRoute("card", context => new Android.Content.Intent(Android.App.Application.Context, typeof(CardActivity)));
            Route.AddRoute("enroll", context => new Android.Content.Intent(Android.App.Application.Context, typeof(EnrollActivity)));
            Route.AddRoute("game_status", context => new Android.Content.Intent(Android.App.Application.Context, typeof(GamesStatusActivity)));
            Route.AddRoute("security", context => new Android.Content.Intent(context, typeof(SecurityActivity)));
            Route.AddRoute("activation_code", context => new Android.Content.Intent(context, typeof(ActivationCodeActivity)));
        }

        bool ArePlayServicesAvailable()
        {
            // Any result other than Success returns false. A user-resolvable error logs the
            // platform's error text; any other error logs that the device is unsupported.
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    Logger.Debug(GoogleApiAvailability.Instance.GetErrorString(resultCode));
                else
                {
                    Logger.Debug("This device is not supported");

                }
                return false;
            }
            Logger.Debug("Google Play Services is available.");
            return true;
        }

        void CreateNotificationChannel()
        {
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.O)
            {
                // Notification channels are new in API 26 (and not a part of the
                // support library). There is no need to create a notification 
                // channel on older versions of Android.
                return;
            }

            var channel = new Android.App.NotificationChannel(CHANNEL_ID,
                                                  "FCM Notifications",
                                                  Android.App.NotificationImportance.Default)
            {
                Description = "Firebase Cloud Messages appear in this channel"
            };

            // The system service is cast to NotificationManager, which registers the channel with
            // default importance.
            var notificationManager = (Android.App.NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }
    }
}
