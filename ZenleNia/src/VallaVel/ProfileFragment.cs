/*
 * Profile screen: a list of transactions, a header with the points total, and navigation buttons
 * that change with the login state. OnCreate shows a progress dialog, subscribes to the
 * UserController and ProfileController singletons, and requests the profile. Any ProfileController
 * property change dismisses the dialog and either updates the balance or rebuilds the list
 * adapter. In portrait, or on a phone, the header and the empty-list footer are inflated
 * separately and added to the list in OnActivityCreated; otherwise the same views are taken from
 * the fragment's own layout. UpdateAccordingToState switches button visibility and handlers on
 * login state, and all subscriptions are removed in OnDestroy.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using System;
using System.Collections.Generic;
using ZenleNia;
using VallaVel.Util;
using System.ComponentModel;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using System.Globalization;
using Android.Graphics.Drawables.Shapes;
using Android.Util;

namespace VallaVel
{
    public class ProfileFragment : Android.Support.V4.App.ListFragment
    {
        /// <summary>
        /// Assigned only on the portrait/phone path; it becomes the ListView header.
        /// </summary>
        Android.Views.View headerView;

        TextView totalPointsTextView;
        Button enrollButton;
        Button logoutButton;
        Button cancelButton;

        LinearLayout textContainter;

        View noTransactionLayout;

        SquareView settingsButton;
        SquareView yourCardButton;
        SquareView offerButton;
        SquareView clubButton;

        VallaVel.Util.Progress progress;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Created before LoadProfileInfo, which shows it.
            progress = new VallaVel.Util.Progress(Activity);
            progress.Title = GetString(Resource.String.profile_loading_progress_title);
            progress.Message = GetString(Resource.String.profile_loading_progress_message);

            // Balanced by removals in OnDestroy. Without them the singletons would keep calling
            // this fragment's handlers after it is destroyed.
            UserController.Instance.StateChanged += HandleStateChanged;
            ProfileController.Instance.PropertyChanged += HandlePropertyChanged;
            ProfileController.Instance.NotLoggedIn += HandleNotLoggedIn;
            // we don't call LoadPortraitOrientation/LoadLandscapeOrientation here -- we waint for OnCreateView to 
            // know the orientation

            LoadProfileInfo();
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            UserController.Instance.StateChanged -= HandleStateChanged;
            ProfileController.Instance.PropertyChanged -= HandlePropertyChanged;
            ProfileController.Instance.NotLoggedIn -= HandleNotLoggedIn;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Profile, container, false);
            // The same portrait-or-phone condition decides in OnActivityCreated whether headerView
            // and noTransactionLayout are added to the list, so both checks must agree.
            if (Utils.IsPortrait(this) || ((DordeBex)Activity).IsPhone)
            {
                LoadPortraitOrientation(inflater);
            }
            else
            {
                LoadLandscapeOrientation(inflater, view);
            }
            return view;
        }

        /// <summary>
        /// The dialog is not dismissed here; HandlePropertyChanged dismisses it on the first
        /// property change from ProfileController.
        /// </summary>
        async void LoadProfileInfo()
        {
            progress.Show();
            await ProfileController.Instance.GetProfileInfo();
        }

        void LoadPortraitOrientation(LayoutInflater inflater)
        {

            // Inflated with no parent because OnActivityCreated attaches them to the ListView as
            // header and footer.
            headerView = inflater.Inflate(Resource.Layout.ProfileHeader, null);
            noTransactionLayout = inflater.Inflate(Resource.Layout.NoTransactions, null);
            HookUpButtons(headerView);

            // Totally lame code to re-position banner and also not cause the horizontal scroll of the 
            // the transaction list to move, based on whether user is on phone.
            BannerView banner = headerView.FindViewById<BannerView>(Resource.Id.pointsLabelBanner);
            if (IsPhone)
            {
                // A value of exactly 1 clears the banner's margins on phones; the landscape path
                // instead accepts any non-zero value.
                if (Resources.GetInteger(Resource.Integer.main_banner_fullscreen) == 1)
                {
                    ViewHelper.SetViewMargins(banner, 0, null, 0, null);
                }
            }
            banner.TextSizeDp = Resources.GetInteger(Resource.Integer.tab_banner_font_size_droidphone);
        }

        void LoadLandscapeOrientation(LayoutInflater inflater, View parentView)
        {
            noTransactionLayout = parentView.FindViewById(Resource.Id.NoTransactionLayout);
            HookUpButtons(parentView);
            
            BannerView banner = parentView.FindViewById<BannerView>(Resource.Id.pointsLabelBanner);
            // The layout params are assigned back to the banner so the changed left margin is
            // applied.
            if (Resources.GetInteger(Resource.Integer.main_banner_fullscreen) != 0)
            {
                ViewGroup.MarginLayoutParams llParams = (ViewGroup.MarginLayoutParams)banner.LayoutParameters;
                llParams.LeftMargin = 0;
                banner.LayoutParameters = llParams;
            }

            banner.TextSizeDp = Resources.GetInteger(Resource.Integer.tab_banner_font_size_droidtab);
        }
        /// <summary>
        /// Requires every listed id to be present in parentView. A missing id or a different view
        /// type leaves null, and subscribing to its Click then throws. settingsButton gets its
        /// click handler later, in UpdateAccordingToState.
        /// </summary>
        protected void HookUpButtons(View parentView)
        {
            totalPointsTextView = parentView.FindViewById(Resource.Id.TotalPoints) as TextView;
            enrollButton = parentView.FindViewById(Resource.Id.EnrollButton) as Button;
            logoutButton = parentView.FindViewById(Resource.Id.LogoutButton) as Button;
            cancelButton = parentView.FindViewById(Resource.Id.CancelButton) as Button;
            textContainter = parentView.FindViewById(Resource.Id.TextContainer) as LinearLayout;
            clubButton = parentView.FindViewById(Resource.Id.ClubStatusButton) as SquareView;
            SquareView gameStatusButton = parentView.FindViewById(Resource.Id.GameStatusButton) as SquareView;
            // An anonymous handler cannot be removed later, so each call of this method adds one
            // more.
            gameStatusButton.Click += delegate
            {
                var intent = Route.CreateRoute(Activity, "game_status");
                StartActivity(intent);
            };

            settingsButton = parentView.FindViewById<SquareView>(Resource.Id.SettingsButton);
            yourCardButton = parentView.FindViewById(Resource.Id.YourCardButton) as SquareView;
            yourCardButton.Click += this.OnYourCard;
            offerButton = parentView.FindViewById(Resource.Id.OffersButton) as SquareView;

            enrollButton.Click += OnEnrollButtonPress;
            logoutButton.Click += OnLogoutButtonPress;
            cancelButton.Click += OnCancelButtonPress;
        }

        public void OnSettings(object sender, EventArgs e)
        {

            // Opens security settings only for a logged-in user; otherwise the press does nothing.
            if (UserController.Instance.UserState == UserStates.LoggedIn)
            {
                Intent intent = Route.CreateRoute(this.Context, "security"); 
                this.StartActivity(intent);
            }

        }

        public void OnYourCard(object sender, EventArgs e)
        {
            var intent = Route.CreateRoute(Activity, "card"); 
            this.StartActivity(intent);
        }

        public override void OnViewCreated(Android.Views.View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // clear list select background on press
            ListView.SetSelector(Android.Resource.Color.Transparent);

            // A transparent cache colour hint stops the list from painting a solid background
            // while scrolling.
            ListView.CacheColorHint = Color.Transparent;
            ListView.VerticalScrollBarEnabled = false;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Add column header, but only in portrait mode on phones. Otherwise it's already part of layout
            if (((DordeBex)Activity).IsPhone || Utils.IsPortrait(this))
            {
                // headerView and noTransactionLayout come from LoadPortraitOrientation, which ran
                // in OnCreateView under the same condition.
                ListView.AddHeaderView(headerView);
                ListView.AddFooterView(noTransactionLayout);
            }
            

            // Hide the list row divider
            ListView.Divider = new ColorDrawable(Color.Transparent);
            // Divider height is in pixels.
            ListView.DividerHeight = 25;

            // Needs the buttons found by HookUpButtons during OnCreateView.
            UpdateAccordingToState();
            // A recreated view has no adapter until the list is built again here.
            ReloadIssues();
        }

        void OnEnrollButtonPress(object sender, EventArgs e)
        {
            var intent = Route.CreateRoute(Activity, "enroll");
            StartActivity(intent);

        }

        void OnLogoutButtonPress(object sender, EventArgs e)
        {
            UserController.Instance.TryLogout();
        }

        void OnCancelButtonPress(object sender, EventArgs e)
        {
            var intent = Route.CreateRoute(Activity, "card_entry");
            // Starts card entry as a new task and clears the existing one, so Back cannot return
            // to this profile.
            intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            StartActivity(intent);
        }

        void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            progress.Dismiss();

            if (e.PropertyName == "BALANCE")
            {
                // Formats with group separators and no decimals; for example, 12345 becomes
                // "12,345".
                totalPointsTextView.Text = ProfileController.Instance.Balance
                    .ToString("N0", CultureInfo.CreateSpecificCulture("en-US"));
            }
            else if (e.PropertyName == "ISSUES")
            {
                ReloadIssues();
            }
        }

        void ReloadIssues()
        {
            List<Issue> issues = ProfileController.Instance.Issues;
            // A null list is treated as empty, so the footer is shown and the adapter still gets a
            // list.
            if (issues == null)
            {
                issues = new List<Issue>();
            }
            if (issues.Count > 0)
            {
                noTransactionLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                noTransactionLayout.Visibility = ViewStates.Visible;
            }
            
            // A new adapter replaces the old one on every reload.
            ListAdapter = new TransactionTableAdapter(Activity, issues);
            
        }

        void HandleNotLoggedIn(object sender, System.EventArgs e)
        {
            UpdateAccordingToState();
        }

        void HandleStateChanged(object sender, StateChangeEvent e)
        {
            // Only NotLoggedIn and LoggedIn are handled; other states are ignored. Logging out
            // leads to the card entry screen with the task cleared.
            switch (e.newState)
            {
                case UserStates.NotLoggedIn:
                    var intent = Route.CreateRoute(Activity, "card_entry");
                    intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                    StartActivity(intent);
                    break;
                case UserStates.LoggedIn:
                    UpdateAccordingToState();
                    break;
            }
        }

        /// <summary>
        /// Both possible handlers are removed before one is added, so repeated calls leave exactly
        /// one handler on settingsButton. Removing a handler that is not attached has no effect.
        /// When not logged in, phones reuse settingsButton as a "your card" button and tablets hide
        /// it. When logged in, it always opens settings, and yourCardButton is hidden on tablets.
        /// </summary>
        void UpdateAccordingToState()
        {
            switch (UserController.Instance.UserState)
            {
                case UserStates.NotLoggedIn:

                    textContainter.Visibility = ViewStates.Visible;

                    yourCardButton.Visibility = ViewStates.Invisible;
                    enrollButton.Visibility = ViewStates.Visible;
                    cancelButton.Visibility = ViewStates.Visible;
                    logoutButton.Visibility = ViewStates.Invisible;
                    if (IsPhone)
                    {
                        settingsButton.Click -= this.OnYourCard;
                        settingsButton.Click -= this.OnSettings;
                        settingsButton.Click += this.OnYourCard;
                        settingsButton.SetBackgroundResource(Resource.Drawable.square_button_your_card);
                        settingsButton.Text = GetString(Resource.String.profile_your_card_main_button);
                    }
                    else
                    {
                        settingsButton.Visibility = ViewStates.Invisible;
                    }

                    break;
                case UserStates.LoggedIn:

                    textContainter.Visibility = ViewStates.Gone;

                    settingsButton.Visibility = ViewStates.Visible;
                    yourCardButton.Visibility = ViewStates.Visible;
                    enrollButton.Visibility = ViewStates.Invisible;
                    cancelButton.Visibility = ViewStates.Invisible;
                    logoutButton.Visibility = ViewStates.Visible;
                    settingsButton.Click -= this.OnYourCard;
                    settingsButton.Click -= this.OnSettings;
                    settingsButton.Click += this.OnSettings;
                    settingsButton.SetBackgroundResource(Resource.Drawable.square_button_settings);
                    settingsButton.Text = GetString(Resource.String.profile_settings_main_button);

                    if (!IsPhone)
                    {
                        yourCardButton.Visibility = ViewStates.Invisible;
                    }

                    break;
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Dropping the adapter with the view is safe because OnActivityCreated rebuilds it
            // with ReloadIssues.
            ListAdapter = null;
        }


        public bool IsPhone
        {
            get
            {
                // Uses the smallest screen width in dp, so the result does not change with
                // orientation. For example, a 360 dp device counts as a phone and a 600 dp device
                // does not.
                return Resources.Configuration.SmallestScreenWidthDp < 480;
            }
        }

    }

}
