/*
 * Turns named MessagingCenter messages from the Forms view models into Android screen launches.
 * The constructor subscribes one handler per message. Every handler uses the static Fragment for
 * its context, its string resources and StartActivity, so Fragment must be set before any message
 * is sent. Most targets are reached by name through Route.CreateRoute, while Forms pages go to
 * FormsActivity with a page-type extra. Payment enrollment first refreshes the account data, then
 * fills an HTML template with the user's details and hands the finished markup to FormsActivity.
 */
using System;
using System.Linq;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Newtonsoft.Json;


using ZenleNia;
using ZenleNia.Configuration.Settings;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;

using TinyIoC;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace VallaVel.Util
{
    public class FormsNavigation
    {
        /// <summary>
        /// Shared by every instance; handlers read it when a message arrives, not when they
        /// subscribe.
        /// </summary>
        public static Fragment Fragment { get; set; }
        /// <summary>
        /// Resolved from the container when the object is built, so a settings manager must already
        /// be registered.
        /// </summary>
        ISettingsManager Settings = TinyIoCContainer.Current.Resolve<ISettingsManager>();

        public FormsNavigation()
        {
            // Each subscription is keyed by sender type and message text; a message sent with a
            // different sender type or spelling does not reach these handlers.
            MessagingCenter.Subscribe<MainViewModel>(this, "Navigate To Clubs", NavigateToClubs);
            MessagingCenter.Subscribe<MainViewModel>(this, "Navigate To Game Status", NavigateToGameStatus);
            MessagingCenter.Subscribe<MainViewModel>(this, "Navigate To Special Offers", NavigateToSpecialOffers);
            MessagingCenter.Subscribe<MainViewModel>(this, "Navigate To Settings", NavigateToSettings);
            MessagingCenter.Subscribe<MainViewModel>(this, "Navigate To Enrollment", NavigateToEnrollment);
            // This message carries the offer address as a string argument, which
            // NavigateToOfferUrl opens in the web screen.
            MessagingCenter.Subscribe<OffersViewModel, string>(this, "Navigate To Offer Url", NavigateToOfferUrl);
            MessagingCenter.Subscribe<MainViewModel>(this, "Logout User", LogoutUser);
            MessagingCenter.Subscribe<MainViewModel>(this, "Navigate to Payment Enrollment", NavigateToPaymentEnrollment);
            // Here the sender is the Offer itself, which is passed on to the map page.
            MessagingCenter.Subscribe<Offer>(this, "Navigate To Offer Locations Map", NavigateToOfferLocationsMap);
            MessagingCenter.Subscribe<MainViewModel>(this, "Navigate To Your Points", NavigateToYourPoints);
        }

        #region Navigation Methods
     
        public void NavigateToClubs(MainViewModel viewModel)
        {
            Intent intent = Route.CreateRoute(Fragment.Context, "web");
            intent.PutExtra(WebActivity.TITLE, Fragment.GetString(Resource.String.profile_club_status_main_button));
            intent.PutExtra(WebActivity.URL, Fragment.GetString(Resource.String.clubs_url));
            Fragment.StartActivity(intent);
        }

        public void NavigateToGameStatus(MainViewModel viewModel)
        {
            Intent intent = Route.CreateRoute(Fragment.Context, "game_status");
            Fragment.StartActivity(intent);
        }

        public void NavigateToSpecialOffers(MainViewModel viewModel)
        {
            Intent intent;
            // The integer setting is read as a flag where 0 is false and any other value is true,
            // so 1 opens the offers address in the web screen and 0 opens the Forms offers page.
            bool mrtRedirect = Convert.ToBoolean(Settings["mrt_redirect"].IntValue);

            if (mrtRedirect)
            {
                intent = Route.CreateRoute(Fragment.Context, "web");
                intent.PutExtra(WebActivity.TITLE, Fragment.GetString(Resource.String.web_special_offers_title));
                intent.PutExtra(WebActivity.URL, Fragment.GetString(Resource.String.offers_url));
                Fragment.StartActivity(intent);
            }
            else
            {
                var offersPage = new Intent(Fragment.Context, typeof(FormsActivity));
                offersPage.PutExtra("forms_page_type", "offers");
                Fragment.StartActivity(offersPage);
            }
        }

        public void NavigateToOfferLocationsMap(Offer offer)
        {
            OfferMapViewModel model = new OfferMapViewModel();
            model.Offer = offer;
            var offersPage = new Intent(Fragment.Context, typeof(FormsActivity));
            offersPage.PutExtra("forms_page_type", "offersMap");
            // The offer reaches FormsActivity as a JSON string in the dataObject extra.
            offersPage.PutExtra("dataObject", JsonConvert.SerializeObject(offer));
            Fragment.StartActivity(offersPage);
        }

        public void NavigateToYourPoints(MainViewModel viewModel)
        {
            Fragment.StartActivity(new Intent(Fragment.Context, typeof(ProfileActivity)));
        }

        public void NavigateToSettings(MainViewModel viewModel)
        {
            // Settings is reached through the security screen, and only while logged in; otherwise
            // the message is ignored.
            if (Singleton<UserController>.Instance.UserState == UserStates.LoggedIn)
            {
                Intent intent = Route.CreateRoute(Fragment.Context, "security");
                Fragment.StartActivity(intent);
            }
        }

        public void NavigateToEnrollment(MainViewModel viewModel)
        {
            Intent intent = Route.CreateRoute(Fragment.Context, "enroll");
            Fragment.StartActivity(intent);
        }

        public void NavigateToOfferUrl(OffersViewModel viewModel, string url)
        {
            Intent intent = Route.CreateRoute(Fragment.Context, "web");
            // The title is left empty; only the address comes from the message.
            intent.PutExtra(WebActivity.TITLE, "");
            intent.PutExtra(WebActivity.URL, url);
            Fragment.StartActivity(intent);
        }

        public void LogoutUser(MainViewModel viewModel)
        {
            Intent intent = Route.CreateRoute(Fragment.Context, "card_entry");
            // The task is cleared so that back cannot return to signed-in screens; no user state
            // is changed here.
            intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            Fragment.StartActivity(intent);
        }

        /// <summary>
        /// Declared async void as a message handler, so the sender does not wait for the account
        /// refresh or the launch to finish.
        /// </summary>
        public async void NavigateToPaymentEnrollment(MainViewModel viewModel)
        {
            var progress = new Progress(Fragment.Context)
            {
                Title = Fragment.Resources.GetString(Resource.String.payment_enrollment_progress)
            };
            progress.Show();

            // Update the user account to ensure we are related to the correct profile.
            await Singleton<UserController>.Instance.GetUserAccountInfo();

            // The progress dialog stays up only for the account refresh; the template work below
            // runs after it closes.
            progress.Dismiss();

            // Each key is a placeholder in the template, replaced by the value beside it. STATE
            // matches the stored state against both the full name and the abbreviation in
            // StateList and inserts the abbreviation, or null when nothing matches. The birth date
            // becomes month/day/four-digit year.
            var fields = new System.Collections.Generic.Dictionary<string, string>()
            {
                { "CARDNUMBER", Singleton<UserController>.Instance.CardnumberStripped },
                { "FIRSTNAME", Singleton<UserController>.Instance.FirstName },
                { "LASTNAME", Singleton<UserController>.Instance.LastName },
                { "ZIPCODE", Singleton<UserController>.Instance.Zip },
                { "EMAIL", Singleton<UserController>.Instance.Email },
                { "ADDRESS1", Singleton<UserController>.Instance.Address1 },
                { "ADDRESS2", Singleton<UserController>.Instance.Address2 },
                { "CITY", Singleton<UserController>.Instance.City },
                { "STATE", StateList.States().FirstOrDefault(s => s.State == Singleton<UserController>.Instance.State || s.Abbreviation == Singleton<UserController>.Instance.State)?.Abbreviation },
                { "PHONENUMBER", Singleton<UserController>.Instance.Phone },
                { "BIRTHDATE", Singleton<UserController>.Instance.BirthDate.ToString("MM/dd/yyyy") },
                { "PAYMENTURL", Settings["prod_payment_url"].StringValue },
            };

            var fileManager = TinyIoCContainer.Current.Resolve<IFileManager>();

            // Reads the payment template and fills it in; the result goes to FormsActivity as a
            // string extra, not as a page address.
            var html = populateFields(fileManager.ReadText("payment", "html", "Content"), fields);

            var paymentPage = new Intent(Fragment.Context, typeof(FormsActivity));
            paymentPage.PutExtra("forms_page_type", "zipline");
            paymentPage.PutExtra("html_string", html);
            Fragment.StartActivity(paymentPage);
        }

        private string populateFields(string html, System.Collections.Generic.Dictionary<string, string> fields)
        {
            // Replaces every occurrence of each key, one pass per key in dictionary order. A null
            // value removes the placeholder. A value that contains another key's text can be
            // replaced again by a later pass.
            fields.ForEach(field =>
            {
                html = html.Replace(field.Key, field.Value);
            });
            return html;
        }

        #endregion
    }
}
