/*
 * Hosts a WebView that loads the URL passed in the intent extras, using either a layout with a
 * banner showing the passed title or a plain full-screen one. The WebView client hands mailto and
 * tel links to other apps and reloads http and https links in place, rewriting CARD_NUMBER and
 * PROGRAM placeholders when the link is on the same host as the first page. A load error shows a
 * dialog whose OK button closes the activity. The chrome client turns page alerts, confirms and
 * location requests into native dialogs on the current activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Webkit;
using Android.Views;
using ZenleNia;
using Android.Net;
using Android.OS;
using Android.Util;
using VallaVel.Util;
using Plugin.Settings.Abstractions;
using Plugin.Settings;
using Plugin.CurrentActivity;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;

namespace VallaVel
{    
    [Activity( Icon = "@drawable/launch_icon", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class WebActivity : DordeBex 
    {       
        /// <summary>
        /// Extra keys that callers use when starting this activity; a missing DECORATED reads as
        /// false and selects the full layout.
        /// </summary>
        public static string TITLE  = "Title";
        public static string URL    = "Url";
        public static string DECORATED    = "Decorated";

        /// <summary>
        /// Placeholder tokens that PrepareUrl replaces in same-host links.
        /// </summary>
        public const string PROGRAM     = "PROGRAM";
        public const string CARD_NUMBER = "CARD_NUMBER";

        /// <summary>
        /// Host of the first URL, used by IsPageHost; null when the URL extra is missing or has no
        /// host.
        /// </summary>
        private string pageHost;

        protected override void OnCreate(Bundle savedInstanceState)
        {  
            base.OnCreate(savedInstanceState);
            // Intent.Extras is null when the activity is started without extras, which makes this
            // line throw, so callers must always pass extras.
            string title  = Intent.Extras.GetString(TITLE);

            // The activity title is blanked; only the decorated layout shows the passed title, in
            // its banner.
            Title = "";

            if (Intent.Extras.GetBoolean(DECORATED))
            {
                SetContentView(Resource.Layout.DecoratedWebActivity);

                var label = (BannerView)FindViewById(Resource.Id.title);
                label.Text = title;

                var size = (IsPhone) ? Resources.GetInteger(Resource.Integer.tab_banner_font_size_droidphone) :
                                       Resources.GetInteger(Resource.Integer.tab_banner_font_size_droidtab);

                label.TextSizeDp = size;
            }
            else
            {
                SetContentView(Resource.Layout.FullWebActivity);
            }

            SetUpActionBar();

            var webView = (WebView)FindViewById(Resource.Id.webview);
            // Hardware layer from KitKat (API 19) up, software layer on older versions.
            webView.SetLayerType(Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Kitkat ? LayerType.Hardware : LayerType.Software, null);

            webView.Settings.JavaScriptEnabled = true;
            webView.SetBackgroundColor(Android.Graphics.Color.Transparent);

            webView.SetWebViewClient(new CustomWebViewClient(this));
            webView.SetWebChromeClient(new CustomWebChromeClient());

            webView.Settings.DomStorageEnabled = true;
            webView.Settings.SetAppCachePath(CacheDir.AbsolutePath);                                     
            webView.Settings.CacheMode = Android.Webkit.CacheModes.Default; //will perform cache-or-network behavior
            webView.Settings.SetAppCacheEnabled(true);
            // Pages loaded over https may still load http subresources with this setting.
            webView.Settings.MixedContentMode = Android.Webkit.MixedContentHandling.AlwaysAllow;

            // The first load goes through KbUrlSubstitute only; placeholder replacement by
            // PrepareUrl applies only to later same-host navigations.
            var url = StringUtils.KbUrlSubstitute(Intent.Extras.GetString(URL));
            pageHost = url == null ? null : Android.Net.Uri.Parse(url).Host;
            webView.LoadUrl(url);
        }

        private bool IsPageHost(string url)
        {
            var host = Android.Net.Uri.Parse(url).Host;
            return host != null && string.Equals(host, pageHost, StringComparison.OrdinalIgnoreCase);
        }

        public static string PrepareUrl(string url) =>
            url.Replace(CARD_NUMBER, Singleton<UserController>.Instance.CardnumberStripped)
               .Replace(PROGRAM, Singleton<NetworkManager>.Instance.ApiConfiguration.Program);

        class CustomWebViewClient : WebViewClient
        {
            private WebActivity activity;

            public CustomWebViewClient(WebActivity ctx)
            {
                this.activity = ctx;
            }
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                // mailto links open a compose screen through ACTION_SENDTO, and tel links open the
                // dialer through ACTION_VIEW without placing a call.
                if(url.StartsWith("mailto:"))
                {
                    var intent = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse(url));
                    activity.StartActivity(intent);
                }
                else if( url.StartsWith("tel:"))
                {
                    var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                    activity.StartActivity(intent);
                }

                // A separate check from the one above: http and https are loaded in this same
                // WebView so a same-host URL can be rewritten first; returning true for every URL
                // means other schemes are never loaded by the WebView and, apart from mailto and
                // tel, nothing is done with them.
                if (url.StartsWith("http:") || url.StartsWith("https:"))
                {
                    view.LoadUrl(activity.IsPageHost(url) ? PrepareUrl(url) : url);
                }
                return true;
            }
            public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
            {
                //Prepare an error message
                base.OnReceivedError(view, errorCode, description, failingUrl);
                // The dialog's OK button closes the activity, so any reported load error ends the
                // page view.
                new AlertDialog.Builder(this.activity)
                    .SetTitle(Resource.String.global_network_error_title)
                    .SetMessage(Resource.String.global_network_error_message)
                    .SetPositiveButton(Resource.String.global_ok_button, (o, e) => { activity.Finish(); } )
                    .Create().Show();
            }

            void OnErrorDialogOk(object o, DialogClickEventArgs e)
            {
                activity.Finish();
            }
        }
        class CustomWebChromeClient: WebChromeClient
        {
            /// <summary>
            /// The dialog cannot be cancelled, so one of the two buttons always answers the
            /// callback.
            /// </summary>
            public override void OnGeolocationPermissionsShowPrompt (string origin, GeolocationPermissions.ICallback callback)		
            {
                // The user decides for each origin; the answer is not kept.
                var dialog = new AlertDialog.Builder(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity, Resource.Style.AlertDialogTheme);
                dialog.SetTitle(origin);
                dialog.SetMessage("This page wants to use your location.");
                dialog.SetCancelable(false);
                dialog.SetPositiveButton("Allow", (sender, args) => callback.Invoke(origin, true, false));
                dialog.SetNegativeButton("Don't Allow", (sender, args) => callback.Invoke(origin, false, false));

                dialog.Show();
            }

            public override bool OnJsConfirm(WebView view, string url, string message, JsResult result)
            {
                string title = "";

                if (!string.IsNullOrEmpty(url))
                    title = new System.Uri(url).Host;

                var dialog = new AlertDialog.Builder(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity, Resource.Style.AlertDialogTheme);
                dialog.SetTitle(title + " says:");
                dialog.SetMessage(message);
                dialog.SetCancelable(false);
                // Each button answers the JsResult exactly once, and the dialog cannot be
                // cancelled, so the page's confirm() always gets a result; returning true tells
                // the WebView the app shows the dialog itself.
                dialog.SetPositiveButton("OK", (sender, args) =>
                {
                    dialog.Dispose();
                    result.Confirm();
                });
                dialog.SetNegativeButton("Cancel", (sender, args) => 
                {
                    dialog.Dispose();
                    result.Cancel();
                });

                dialog.Show();

                return true;
            }

            public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
            {
                string title = "";

                if (!string.IsNullOrEmpty(url))
                    title = new System.Uri(url).Host;

                var dialog = new AlertDialog.Builder(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity, Resource.Style.AlertDialogTheme);
                dialog.SetTitle(title + " says:");
                dialog.SetMessage(message);
                dialog.SetCancelable(false);
                // An alert has only this button, which confirms the result so the page's script
                // can continue.
                dialog.SetPositiveButton("OK", (sender, args) =>
                {
                    dialog.Dispose();
                    result.Confirm();
                });

                dialog.Show();

                return true;
            }
        }
    }
}
