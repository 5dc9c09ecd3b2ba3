/*
 * Turns the inherited personal-info form into an account settings screen. Init hides the sections
 * not edited here, keeps the field containers invisible, subscribes to the shared UserController's
 * responses, shows a progress dialog and requests the account info. When FetchInfoSucceeded
 * arrives, the containers are shown and every input is filled from the controller's properties. A
 * valid submit calls SubmitInfo; the SaveData override shows progress and calls TryUpdate, and the
 * TryUpdateSucceeded response closes the activity. The handler is removed again in OnDestroy.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using ZenleNia;
using Android.Support.V7.Widget.Helper;
using VallaVel.Util;
using Android.Util;

namespace VallaVel
{

    [Activity(Label = "", Icon = "@drawable/launch_icon", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsActivity : PersonalInfoActivity
    {
        /// <summary>
        /// The two field containers, kept Invisible until the account info has loaded.
        /// </summary>
        LinearLayout fields1, fields2;

        protected override void Init()
        {
            FindViewById(Resource.Id.PersonalInfo1).Visibility = ViewStates.Gone;
            FindViewById(Resource.Id.PersonalInfo2).Visibility = ViewStates.Gone;
            FindViewById(Resource.Id.BirthdateLabel).Visibility = ViewStates.Gone;
            FindViewById(Resource.Id.BirthdateFields).Visibility = ViewStates.Gone;

            FindViewById(Resource.Id.SettingsMessageContainer).Visibility = ViewStates.Visible;

            fields1 = (LinearLayout)FindViewById(Resource.Id.FieldContainer1);
            fields2 = (LinearLayout)FindViewById(Resource.Id.FieldContainer2);

            FindViewById<LinearLayout>(Resource.Id.SecurityQuestions).Visibility = ViewStates.Gone;
            FindViewById<LinearLayout>(Resource.Id.Pins).Visibility = ViewStates.Gone;

            submitButton.Text = GetString(Resource.String.settings_submit_button);

            // Invisible rather than Gone keeps the containers' layout space, so the form keeps its
            // layout when they are shown.
            fields1.Visibility = ViewStates.Invisible;
            fields2.Visibility = ViewStates.Invisible;

            // Subscribing before the request below means the response cannot arrive unhandled;
            // because the controller is a shared singleton, OnDestroy must remove this handler or
            // the controller keeps a reference to this activity and calls it for later responses.
            Singleton<UserController>.Instance.ControllerResponse += OnControllerResponse;

            progress.Title = GetString(Resource.String.settings_loading_progress_title);
            progress.Message = GetString(Resource.String.settings_loading_progress_message);
            progress.Show();

            Singleton<UserController>.Instance.GetUserAccountInfo();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Singleton<UserController>.Instance.ControllerResponse -= OnControllerResponse;
        }

        protected void OnControllerResponse(object sender, ControllerResponseEvent e)
        {
            // The dialog is dismissed for every response; the failure cases do nothing more, so
            // after FetchInfoFailed the fields stay invisible.
            progress.Dismiss();

            switch (e.Response)
            {
                case ControllerUiResponse.TryUpdateSucceeded:
                    this.Finish();
                    break;
                case ControllerUiResponse.FetchInfoSucceeded:

                    // RunOnUiThread runs the action at once when already on the UI thread and
                    // posts it otherwise, so the view changes work whichever thread raised the
                    // event.
                    RunOnUiThread(() =>
                    {
                        fields1.Visibility = ViewStates.Visible;
                        fields2.Visibility = ViewStates.Visible;

                        PopulateUiFromController();
                    });

                    break;
                case ControllerUiResponse.TryUpdateFailed:
                case ControllerUiResponse.FetchInfoFailed:
                    break;
            }
        }

        protected void PopulateUiFromController()
        {
            string[] prefixSet = Resources.GetStringArray(Resource.Array.global_prefix_values);

            // Matching is by substring and the first entry that contains the stored prefix wins,
            // e.g. a stored "Mr" picks whichever of "Mr." and "Mrs." comes first in the array; a
            // null prefix gives -1 and leaves the selection untouched.
            int prefixIdx = Singleton<UserController>.Instance.Prefix == null ? -1 : System.Array.FindIndex(prefixSet, x => x.Contains(Singleton<UserController>.Instance.Prefix));
            if (prefixIdx != -1) 
            {
                prefixInput.SetSelection(prefixIdx);
            }

            firstNameInput.Text = Singleton<UserController>.Instance.FirstName;
            lastNameInput.Text = Singleton<UserController>.Instance.LastName;

            // A DateTime with 0 ticks is the default value and is treated as no birth date.
            if (Singleton<UserController>.Instance.BirthDate.Ticks > 0)
            {
                var birthDate = Singleton<UserController>.Instance.BirthDate;

                // Each spinner is located by its text: the year as four digits, the month name in
                // the current culture (it must match the global_months array), and the day via
                // "%d" without a leading zero, e.g. the 5th gives "5".
                yearInput.SetSelection(System.Array.IndexOf(Singleton<UserController>.Instance.YearValues, birthDate.ToString("yyyy")));
                monthInput.SetSelection(System.Array.IndexOf(Resources.GetStringArray(Resource.Array.global_months), birthDate.ToString("MMMM")));
                dayInput.SetSelection(System.Array.IndexOf(Singleton<UserController>.Instance.DayValues, $"{birthDate:%d}"));
            }
            // Called directly with null sender and arguments, whether or not a birth date was
            // restored above.
            BirthdateChanged(null, null);

            addressLine1Input.Text = Singleton<UserController>.Instance.Address1;
            addressLine2Input.Text = Singleton<UserController>.Instance.Address2;
            zipInput.Text = Singleton<UserController>.Instance.Zip;

            // A country that is not in the array, null included, selects the first entry.
            int countryIdx = System.Array.IndexOf(Resources.GetStringArray(Resource.Array.global_countries), Singleton<UserController>.Instance.Country);
            if (countryIdx != -1)
            {
                countryInput.SetSelection(countryIdx);
            }
            else
            {
                countryInput.SetSelection(0);
            }

            cityInput.Text = Singleton<UserController>.Instance.City;
            phoneInput.Text = Singleton<UserController>.Instance.Phone;
            emailInput.Text = Singleton<UserController>.Instance.Email;

            SelectState(Singleton<UserController>.Instance.State);

            emailCheckBox.Checked = Singleton<UserController>.Instance.OptInEmailMessaging;
            phoneCheckbox.Checked = Singleton<UserController>.Instance.OptInMobileMessaging;

            // Each opt-in checkbox is set only when its settings flag is on; otherwise it keeps
            // whatever state it already has.
            if (Settings["enable_alcohol_opt_in"].BoolValue)
                alcoholCheckbox.Checked = Singleton<UserController>.Instance.AlcoholOffers;

            if (Settings["enable_tobacco_opt_in"].BoolValue)
                tobaccoCheckbox.Checked = Singleton<UserController>.Instance.TobaccoOffers;          
        }

        protected override void OnValidDataSubmitted()
        {
            SubmitInfo(false, false);
        }

        /// <summary>
        /// The progress dialog opened here is dismissed by OnControllerResponse when TryUpdate
        /// reports back.
        /// </summary>
        protected override void SaveData()
        {
            progress.Title = GetString(Resource.String.settings_progress_title);
            progress.Message = GetString(Resource.String.settings_progress_message);
            progress.Show();

            Singleton<UserController>.Instance.TryUpdate();
        }
    }
}
