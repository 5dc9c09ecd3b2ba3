/*
 * Shows a banner title above a WebView whose page address comes from a string resource, either as
 * a file in the app's assets or as an external URL. The two resource ids and the external flag are
 * written to the saved state in OnSaveInstanceState and read back in OnCreate, so a fragment
 * rebuilt through the empty constructor shows the same page. OnCreateView builds the view from
 * those values. Any link tapped inside the page is handed to another app through a view intent
 * rather than loaded in place.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Webkit;
using Android.Graphics;
using VallaVel.Util;
using ZenleNia;

namespace VallaVel
{    
    public class HtmlFragment : Android.Support.V4.App.Fragment
    {
        public int UrlResourceId         { get; set;} 
        public int BannerTextResourceId  { get; set;} 

        bool external;

        /// <summary>
        /// For the framework, which recreates the fragment with this constructor; OnCreate then
        /// takes the resource ids back from the saved state.
        /// </summary>
        public HtmlFragment()
        {
        }

        public HtmlFragment(int stringId, int bannerTextId, bool external = false)
        {
            UrlResourceId        = stringId;
            BannerTextResourceId = bannerTextId;
            this.external = external;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (savedInstanceState != null)
            {
                // The keys are the members' nameof strings, the same ones OnSaveInstanceState
                // writes, so renaming a member changes both sides together.
                UrlResourceId        = savedInstanceState.GetInt(nameof(UrlResourceId));
                BannerTextResourceId = savedInstanceState.GetInt(nameof(BannerTextResourceId));
                external = savedInstanceState.GetBoolean(nameof(external));
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt(nameof(UrlResourceId), UrlResourceId);
            outState.PutInt(nameof(BannerTextResourceId), BannerTextResourceId);
            outState.PutBoolean(nameof(external), external);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.HtmlFragment, container, false);

            var banner = view.FindViewById<BannerView>(Resource.Id.banner_control);

            banner.Text = GetString(BannerTextResourceId);

            // Any non-zero value of this integer resource switches the banner to the margins given
            // here.
            if (Resources.GetInteger(Resource.Integer.tab_banner_fullscreen) != 0)
            {
                banner.SetViewMargins(0, null, 0, null);
            }

            // The cast requires the hosting activity to be a DordeBex; any other host throws
            // InvalidCastException here.
            var size = (((DordeBex)Activity).IsPhone) ? Resources.GetInteger (Resource.Integer.tab_banner_font_size_droidphone) : 
                                                  Resources.GetInteger (Resource.Integer.tab_banner_font_size_droidtab);

            banner.TextSizeDp = size;

            var webView = (WebView)view.FindViewById(Resource.Id.webview);

            var url = StringUtils.KbUrlSubstitute(Context.GetString(UrlResourceId));
            if (!external)
            {
                url = @"file:///android_asset/" + url;
            }

            webView.Settings.JavaScriptEnabled = true;
            webView.LoadUrl(url);
            webView.SetBackgroundColor(Android.Graphics.Color.Transparent);
            webView.SetLayerType(LayerType.Software, null);
            webView.SetWebViewClient(new CustomWebViewClient(Activity));
            webView.SetWebChromeClient(new WebChromeClient());

            return view;
        }

        class CustomWebViewClient : WebViewClient
        {
            Android.App.Activity activity;

            public CustomWebViewClient(Android.App.Activity ctx)
            {
                this.activity = ctx;
            }
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                // Returning true stops the WebView from loading the link itself, so every
                // navigation inside the page, asset links included, goes to whatever app handles
                // ACTION_VIEW for that URI; if none does, StartActivity throws
                // ActivityNotFoundException.
                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                activity.StartActivity(intent);
                return true;
            }
        }
    }
}
