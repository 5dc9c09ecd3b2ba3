/*
 * Lets the user enter a numeric activation code, checks its form locally, and then hands it to the
 * shared user controller for the remote check. OnCreate prefills the field from saved preferences
 * and wires up the done button. HandleTextChanged keeps the field to at most six digits as the
 * user types. CheckActivationCode either shows a local error or starts the controller check and a
 * progress dialog. The answer comes back through UserControllerResponse, which is subscribed only
 * between OnStart and OnStop, and a valid code is saved to preferences before the next screen
 * opens and this one finishes.
 */
using System;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Widget;
using VallaVel.Util;
using ZenleNia;
using KickbackValidations;

namespace VallaVel
{
    [Activity(Label = "", MainLauncher = false, WindowSoftInputMode = Android.Views.SoftInput.AdjustResize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ActivationCodeActivity : DordeBex
    {
        TextField ActivationCodeInput;
        TextView ErrorMessage;
        Button doneButton;
        /// <summary>
        /// Upper bound used only by the typing filter; CheckActivationCode passes its own literal 6
        /// to the validator.
        /// </summary>
        private int maxLength = 6;
        private WaitingButtonBehavior waitingButtonBehavior;
        Progress progress;

        public ActivationCodeActivity() { }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ActivationCodeEntry);
            SetUpActionBar(true);

            ActivationCodeInput = FindViewById<TextField>(Resource.Id.ActivationCode);
            ErrorMessage = FindViewById<TextView>(Resource.Id.ErrorMessage);
            doneButton = FindViewById<Button>(Resource.Id.DoneButton);

            ActivationCodeInput.Text = Singleton<ProfileController>.Instance.Preferences.ActivationCode;
            // Attached after the prefill above, so the saved code is not run through the digit
            // filter.
            ActivationCodeInput.AfterTextChanged += HandleTextChanged;
            progress = new Progress(this);

            doneButton.Click += ((sender, e) =>
            {
                TaskUtils.Concurrent(OnButtonPress());
            });
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Subscribed here and removed in OnStop, so a controller answer is handled only while
            // this screen is started; an answer arriving while it is stopped is not seen here.
            Singleton<UserController>.Instance.ControllerResponse += UserControllerResponse;
        }

        protected override void OnStop()
        {
            base.OnStop();
            Singleton<UserController>.Instance.ControllerResponse -= UserControllerResponse;
        }

        protected async System.Threading.Tasks.Task OnButtonPress()
        {
            CheckActivationCode();
        }

        public void UserControllerResponse(object sender, ControllerResponseEvent e)
        {

            switch (e.Response)
            {
                case ControllerUiResponse.ActivationCodeValid:
                    // Read before leaving so that the setting picks the next screen: true goes to
                    // enrollment and keeps this task, false goes to the dashboard.
                    bool mrtRedirect = Settings["mrt_enrollment_redirect"].BoolValue;
                    progress.Dismiss();
                    StorePreferences(ActivationCodeInput.Text);
                    Intent intent = new Intent();
                    if (mrtRedirect)
                    {
                        intent = Route.CreateRoute(this, "enroll");
                    }
                    else
                    {
                       intent = Route.CreateRoute(this, "dashboard");
                       // Clears the task so that pressing back on the dashboard does not return to
                       // code entry.
                       intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                    }
                    StartActivity(intent);
                    // Reached in both branches, so this screen is removed once the code is
                    // accepted.
                    this.Finish();
                    break;

                    
                case ControllerUiResponse.ActivationCodeInvalid:
                    progress.Dismiss();
                    // A remote rejection is shown both on the field and in the separate message
                    // view, and the entered text is kept so the user can correct it.
                    ActivationCodeInput.SetError(GetString(Resource.String.activation_code_invalid_error_message));
                    ErrorMessage.Visibility = Android.Views.ViewStates.Visible;
                    ErrorMessage.Text = GetString(Resource.String.activation_code_invalid_error_message);
                    break;
            }
        }

        void StorePreferences(string activationCode = "")
        {
            // Saves the controller's card number with the accepted code; the second argument is
            // empty here, where LoginActivity passes the last name.
            Singleton<ProfileController>.Instance.UpdatePreferences(Singleton<UserController>.Instance.Cardnumber, "", activationCode, true);
        }


        void HandleTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            // Detached while editing because Clear and Append below change the editable, which
            // would raise this event again from inside itself.
            ActivationCodeInput.AfterTextChanged -= HandleTextChanged;

            // Remove non-numeric characters
            var strippedText = new Regex("[^0-9]").Replace(e.Editable.ToString(), "");

            // Limit the text to max length
            if (strippedText.Length > maxLength)
            {
                // Example: pasting "12a34b5678" strips to "12345678", which is then cut to
                // "123456".
                strippedText = strippedText.Substring(0, maxLength);
            }

            // Written back through the editable, so the cursor stays at the end.
            if (strippedText != e.Editable.ToString())
            {
                e.Editable.Clear();
                foreach (char digit in strippedText)
                {
                    e.Editable.Append(digit);
                }
            }

            // Reattached last so that the next edit by the user is filtered again.
            ActivationCodeInput.AfterTextChanged += HandleTextChanged;

        }

        void CheckActivationCode()
        {

            // Checks run in order: a valid six-digit code starts the remote check, an empty field
            // gets the blank message, and anything else gets the length message.
            ActivationCodeValidator validator = new ActivationCodeValidator(6);
            MustNotBeNullOrEmpty blankValidator = new MustNotBeNullOrEmpty();

            if (validator.IsValid(ActivationCodeInput.Text))
            {
                Singleton<UserController>.Instance.ActivationCode = ActivationCodeInput.Text;
                // The code is set on the controller before the call, since the check reads it from
                // there; the result arrives later in UserControllerResponse.
                Singleton<UserController>.Instance.CheckActivationCode();
                progress.Title = GetString(Resource.String.activation_code_progress_title);
                progress.Message = GetString(Resource.String.activation_code_progress_message);
                progress.Show();
            }
            else if (!blankValidator.IsValid(ActivationCodeInput.Text))
            {
                string invalidError = GetString(Resource.String.blank_activation_code_error);
                ActivationCodeInput.Error = invalidError;
                ErrorMessage.Text = invalidError;
                ErrorMessage.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                // The length is filled into the string resource through an anonymous object, and
                // it is the literal "6", not maxLength.
                string invalidError = GetString(Resource.String.activation_code_lengths_error).FormatWith(new { Length = "6" });
                ActivationCodeInput.Error = invalidError;
                ErrorMessage.Text = invalidError;
                ErrorMessage.Visibility = Android.Views.ViewStates.Visible;
            }
        }
    }
}
