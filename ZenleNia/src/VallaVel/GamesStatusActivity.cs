/*
 * Games status screen. Two links open the shared web activity with a title and URL taken from
 * string resources, and a banner is sized for phone or tablet. Each link builds a "web" route
 * intent carrying the WebActivity.TITLE and WebActivity.URL extras.
 */
using System.Timers;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using ZenleNia;
using ZenleNia.Configuration.Settings;
using ZenleNia.Logging;
using VallaVel.Util;
using System;

namespace VallaVel
{
    [Activity(Label = "", Icon = "@drawable/launch_icon", ScreenOrientation = ScreenOrientation.Portrait)]

    public class GamesStatusActivity : DordeBex
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.GamesStatus);
            SetUpActionBar();

            // Both links build the same kind of intent and differ only in their URL and title
            // resources.
            FindViewById(Resource.Id.FantasyFootballLink).Click += (sender, e) =>
            {
                var url = GetString(Resource.String.fantasy_football_url);
                var intent = Route.CreateRoute(this, "web");
                intent.PutExtra(WebActivity.TITLE, GetString(Resource.String.web_fantasy_football_title));
                intent.PutExtra(WebActivity.URL, url);
                StartActivity(intent);
            };

            FindViewById(Resource.Id.PokerLink).Click += (sender, e) =>
            {
                var url = GetString(Resource.String.poker_url);
                var intent = Route.CreateRoute(this, "web");
                intent.PutExtra(WebActivity.TITLE, GetString(Resource.String.web_poker_title));
                intent.PutExtra(WebActivity.URL, url);
                StartActivity(intent);
            };

            BannerView gamesStatusBannerView = FindViewById<BannerView>(Resource.Id.banner_view);

            // IsPhone, which means a smallest width under 480dp, chooses between the phone and
            // tablet font-size integer resources.
            var textSize = IsPhone ?
                Resources.GetInteger(Resource.Integer.games_banner_font_size_droidphone) :
                Resources.GetInteger(Resource.Integer.games_banner_font_size_droidtab);

            gamesStatusBannerView.TextSizeDp = textSize;

            // Any non-zero value of the fullscreen integer switches this on. The helper then
            // receives 0 for two of the banner's margins and null for the other two.
            if(Resources.GetInteger(Resource.Integer.games_banner_fullscreen) != 0) {
                ViewHelper.SetViewMargins(gamesStatusBannerView, 0, null, 0, null);   
            }
        }
    }
}
