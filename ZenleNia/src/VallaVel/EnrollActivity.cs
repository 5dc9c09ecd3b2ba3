/*
 * Enrollment screen built on the personal-info form. It loads security questions, fills the form
 * from the user controller, checks that the phone number is unused and shows a terms web view
 * before submitting. Init subscribes to the controller's response and state events, and OnDestroy
 * unsubscribes from both. OnControllerResponse fills the question spinners and dismisses the
 * progress dialog. HandleStateChanged closes the screen once the user is logged in. SaveData calls
 * TryEnroll when a card number exists and RegisterAndDispense otherwise.
 */
using System;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using ZenleNia;
using ZenleNia.Configuration.Settings;
using VallaVel.Util;
using Android.Views.InputMethods;
using Android.Support.V4.Content;
using System.Linq;

namespace VallaVel
{
    [Activity(Label = "", Icon = "@drawable/launch_icon", ScreenOrientation = ScreenOrientation.Portrait)]

    public class EnrollActivity : PersonalInfoActivity
    {
        /// <summary>
        /// These are placeholder tokens that PrepareUrl replaces inside the terms URL.
        /// </summary>
        public const string PROGRAM = "PROGRAM";
        public const string CARD_NUMBER = "CARD_NUMBER";
        public const string PLATFORM = "PLATFORM";

        private int titleClickCount;
        private IKickbackApi Api = Singleton<NetworkManager>.Instance.KickbackApi;

        protected override void Init()
        {
            Singleton<UserController>.Instance.ControllerResponse += OnControllerResponse;
            Singleton<UserController>.Instance.StateChanged += HandleStateChanged;
            // OnControllerResponse fills both question spinners when a SecurityQuestions field
            // update arrives.
            Singleton<UserController>.Instance.UpdateSecurityQuestions(Singleton<UserController>.Instance.Cardnumber);

            // If enter is pressed while hidden keyboard is selected. for Pin TextView, continue.
            reEnterPinInput.EditorAction += (sender, e) =>
            {
                // Handled starts out false so other IME actions keep their default behaviour; only
                // Done submits the form and consumes the event.
                e.Handled = false;
                if (e.ActionId == ImeAction.Done)
                {
                    OnSubmit();
                    e.Handled = true;
                }
            };

            submitButton.Text = GetString(Resource.String.enroll_submit_button);

            mainTitle.Click += (s, e) =>
            {
                titleClickCount += 1;
                // The fifth tap on the title opens the terms in view-only mode and resets the
                // count, so every further fifth tap opens them again.
                if (titleClickCount >= 5)
                {
                    titleClickCount = 0;
                    ShowModal(true);
                }
            };

            PopulateUiFromController();
        }

        protected void PopulateUiFromController()
        {
            // A value of zero ticks is DateTime's default and means no birth date is set. Each
            // spinner position comes from Array.IndexOf, which gives -1 when the value is missing
            // from its array.
            if (Singleton<UserController>.Instance.BirthDate.Ticks > 0)
            {
                DateTime birthDate = Singleton<UserController>.Instance.BirthDate;
                yearInput.SetSelection(Array.IndexOf(Singleton<UserController>.Instance.YearValues, birthDate.ToString("yyyy")));
                // The month name comes from ToString("MMMM") in the current culture, so it only
                // matches when the resource array uses the same language.
                monthInput.SetSelection(Array.IndexOf(Resources.GetStringArray(Resource.Array.global_months), birthDate.ToString("MMMM")));
                // The %d format gives the day with no leading zero, for example 5 rather than 05.
                dayInput.SetSelection(Array.IndexOf(Singleton<UserController>.Instance.DayValues, string.Format("{0:%d}", birthDate)));
            }
            
            countryInput.SetSelection(Array.IndexOf(Resources.GetStringArray(Resource.Array.global_countries), Singleton<UserController>.Instance.Country));
        }

        public string FromYMD(string year, string month, string day)
        {
            try
            {
                // An unparsable or impossible date, such as month 13 or February 30, throws and
                // returns null. The output drops leading zeros, so 2001, 3, 7 gives "2001-3-7".
                var result = new DateTime(int.Parse(year), int.Parse(month), int.Parse(day));
                return result.ToString("yyyy-M-d");
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void HandleStateChanged(object sender, ZenleNia.StateChangeEvent e)
        {
            if (e.newState == UserStates.LoggedIn)
            {
                // After a register-and-dispense login, the task is cleared and the dashboard
                // starts as a fresh root. Any other login simply closes this screen.
                if (e.userEvent == ControllerEvents.RegisterAndDispense)
                {
                    var intent = Route.CreateRoute(this, "dashboard");
                    intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                    StartActivity(intent);
                    Finish();
                }
                else
                {
                    Finish();
                }
            }
        }

        protected void OnControllerResponse(object sender, ControllerResponseEvent e)
        {

            switch (e.Response)
            {
                case ControllerUiResponse.OutputFieldUpdated:
                    // Every field update dismisses the progress dialog, not only the
                    // security-questions update.
                    progress.Dismiss();
                    if (e.Field == "SecurityQuestions")
                    {
                        var questions = Singleton<UserController>.Instance.SecurityQuestions.Select(x => x.question).ToArray();
                        initSpinnerFromValues(firstSecurityQuestionInput, questions);
                        initSpinnerFromValues(secondSecurityQuestionInput, questions);
                    }
                    break;

                case ControllerUiResponse.EnrollFailed:
                case ControllerUiResponse.RegisterAndDispenseFailed:
                    progress.Dismiss();
                    break;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Singleton<UserController>.Instance.ControllerResponse -= OnControllerResponse;
            Singleton<UserController>.Instance.StateChanged -= HandleStateChanged;
        }

        protected override async void OnValidDataSubmitted()
        {
            // Mock mode skips the network phone check and goes straight to the terms.
            if (Singleton<UserController>.Instance.MockModeEnabled)
            {
                ShowModal(false);
            }
            else
            {
                // Everything except digits, plus and x is stripped. For example, "(12) 345-678"
                // becomes "12345678".
                string userPhone = new Regex("[^0-9+x]").Replace(phoneInput.Text, "");
                CheckPhoneUsedResponse response = await Api.CheckPhoneUsed(userPhone);

                // A failed check is treated the same as a number already in use, and both show the
                // error dialog.
                if (response.Succeeded && !response.Used)
                {
                    ShowModal(false);
                }
                else
                {
                    new AlertDialog.Builder(this, Resource.Style.AlertDialogTheme)
                        .SetTitle(Resource.String.enroll_phone_used_error_title)
                        .SetMessage(Resource.String.enroll_phone_used_error_message)
                        .SetPositiveButton(Resource.String.global_ok_button, (s, e) => { })
                        .Show();
                }
            }
        }

        private void ShowModal(bool noSubmit=false)
        {
            WebView webView = new WebView(this);

            LinearLayout layout = new LinearLayout(this);
            layout.SetPadding(0, 16, 0, 0);
            layout.SetBackgroundColor(Color.White);

            layout.AddView(webView);

            string url = "";

            // A non-empty external terms URL takes priority. Otherwise the popup URL is loaded
            // from the app's bundled assets.
            if (!string.IsNullOrEmpty(GetString(Resource.String.external_terms_url)))
            {
                url = PrepareUrl(GetString(Resource.String.external_terms_url));
            }
            else
            {
                url = GetString(Resource.String.popup_terms_url);
                url = "file:///android_asset/" + EnrollActivity.PrepareUrl(url);
            }

            webView.Settings.JavaScriptEnabled = true;
            webView.LoadUrl(url);

            var dialog = new AlertDialog.Builder(this, Resource.Style.AlertDialogTheme);
            dialog.SetView(layout);
            dialog.SetPositiveButton(GetString(Resource.String.enroll_terms_agree_dialog_button), (sender, args) =>
            {
                dialog.Dispose();
                // Agree submits only when the modal was opened from the form. The title shortcut
                // passes true and only shows the terms.
                if (!noSubmit)
                    SubmitInfo(true, true);

                return;
            });

            dialog.SetNegativeButton(GetString(Resource.String.enroll_terms_cancel_dialog_button), (sender, args) =>
            {
                dialog.Dispose();
            });

            // The dialog buttons exist only after Show, so their text colours are set afterwards.
            AlertDialog termsDialog = dialog.Show();

            Color color = new Color(ContextCompat.GetColor(this, Resource.Color.popup_terms_button_text_color));

            termsDialog.GetButton((int)DialogButtonType.Positive).SetTextColor(color);
            termsDialog.GetButton((int)DialogButtonType.Negative).SetTextColor(color);
        }

        /// <summary>
        /// The tokens are replaced in the order CARD_NUMBER, PROGRAM, PLATFORM. For example,
        /// "terms?c=CARD_NUMBER&amp;os=PLATFORM" becomes "terms?c=" followed by the stripped number
        /// and "&amp;os=android".
        /// </summary>
        public static string PrepareUrl(string url)
        {
            return (url).Replace(EnrollActivity.CARD_NUMBER, Singleton<UserController>.Instance.CardnumberStripped)
                .Replace(EnrollActivity.PROGRAM, Singleton<NetworkManager>.Instance.ApiConfiguration.Program)
                .Replace(EnrollActivity.PLATFORM, "android");
        }

        protected override async void SaveData()
        {
            progress.Title = this.GetString(Resource.String.enroll_progress_title);
            progress.Message = this.GetString(Resource.String.enroll_progress_message);
            progress.Show();
            // A non-blank card number means an existing card is enrolled, and with no card number
            // the user is registered instead. On failure, OnControllerResponse dismisses the
            // progress dialog.
            if (!string.IsNullOrWhiteSpace(Singleton<UserController>.Instance.Cardnumber))
            {
                await Singleton<UserController>.Instance.TryEnroll();
            }
            else
            {
                await Singleton<UserController>.Instance.RegisterAndDispense();
            }
        }
    }
}
