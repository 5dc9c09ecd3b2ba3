/*
 * Base activity for the app's screens. It applies an optional custom-font theme, offers phone and
 * tablet checks, installs a toolbar as the action bar and shows a network-error alert. The API
 * exception handler is attached in OnResume and detached in OnPause, so only the activity in the
 * foreground reacts to API failures. Permission results go to the permissions plugin first and
 * then to the base handling.
 */
using System;
using System.Net;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using ZenleNia;
using ZenleNia.Configuration.Settings;
using VallaVel.Util;
using Plugin.Permissions;
using TinyIoC;

namespace VallaVel{
    public class DordeBex : AppCompatActivity{
        /// <summary>
        /// Resolved from the TinyIoC container each time an activity is constructed, so the
        /// settings manager must be registered before any activity starts.
        /// </summary>
        public ISettingsManager Settings = TinyIoCContainer.Current.Resolve<ISettingsManager>();
        private Android.Support.V7.App.AlertDialog ApiAlert;
        protected override void OnCreate(Bundle bundle){
            // SetTheme runs before base.OnCreate so that the theme is in place before any views
            // are inflated.
            if (Settings["use_custom_default_font"].BoolValue){
                SetTheme(Resource.Style.KickbackTheme_CustomFont);
            }

            base.OnCreate(bundle);
        }

        public bool IsPhone
        {
            get
            {
                // A smallest width under 480dp counts as a phone. For example, 360dp is a phone
                // and 600dp is not, whichever way the device is rotated.
                return (Resources.Configuration.SmallestScreenWidthDp < 480);
            }
        }

        public bool IsTabletLandscape()
        {
            return !Utils.IsPortrait(this) && !IsPhone;
        }

        protected override void OnResume(){
            base.OnResume();
            Singleton<UserController>.Instance.Api.ExceptionEventHandler += OnApiException;
        }

        protected override void OnPause(){
            base.OnPause();
            Singleton<UserController>.Instance.Api.ExceptionEventHandler -= OnApiException;
        }

        private void OnApiException(object sender, ExceptionEvent e){
            // Only I/O and web exceptions raise the alert, and other exceptions are ignored here.
            if (e.Exception is Java.IO.IOException || e.Exception is WebException) {
                // The null check keeps a burst of failures from stacking dialogs. One alert stays
                // up until OK clears the field, and after that the next failure can show a new
                // one.
                if (ApiAlert == null) {
                    ApiAlert = new Android.Support.V7.App.AlertDialog.Builder(this).SetTitle(Resource.String.global_network_error_title).SetMessage(Resource.String.global_network_error_message).SetPositiveButton(Resource.String.global_ok_button, (s, ev) => {
                        ApiAlert.Dismiss();
                        ApiAlert = null;
                    }).Create();
                    ApiAlert.Show();
                }
            }
        }

        protected void SetUpActionBar(){
            SetUpActionBar(true);
        }

        protected void SetUpActionBar(bool homeAsUpEnabled)
        {
            var mActionBarToolbar = FindViewById<global::Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // A layout with no toolbar id keeps the default action bar untouched.
            if (mActionBarToolbar != null)
            {
                SetSupportActionBar(mActionBarToolbar);

                SupportActionBar.SetDisplayShowCustomEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(homeAsUpEnabled);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.left_chevron);
            }
        }

        public override bool OnSupportNavigateUp()
        {
            // Up navigation behaves the same as Back.
            OnBackPressed();
            return true;
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
