/*
 * Signs a user in with card number, PIN and last name, then opens the dashboard. OnCreate prefills
 * the card number and last name from saved preferences, builds the PIN and last-name validators,
 * and wires up the button, the keyboard Done action and the forgot-PIN link. HandleLogin checks
 * the fields locally and, if they pass, loads the values into the shared user controller and calls
 * TryLogin. The outcome arrives either as a state change, which saves preferences and routes on
 * LoggedIn, or as a controller response carrying a field error. A private flag set in HandleLogin
 * blocks a second login while one is pending.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Widget;
using ZenleNia;
using VallaVel.Util;
using ZenleNia.Logging;
using KickbackValidations;

namespace VallaVel
{
    [Activity(Label = "", Icon = "@drawable/launch_icon", WindowSoftInputMode = Android.Views.SoftInput.StateVisible, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class LoginActivity : DordeBex
    {
        private EditText             cardNumber;
        private TextField            pinNumberInput;
        private TextField            lastNameInput;
        private Validator            pinNumberValidator;
        private Validator            lastNameValidator;
        private TextView             forgotPin;
        private TextView             error;
        private Button               loginButton;
        private Progress             progress;

        /// <summary>
        /// True from the moment HandleLogin starts until validation fails or a controller event
        /// arrives; it is read through GetLoginCalled.
        /// </summary>
        private bool showLoginCalled;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Login);
            SetUpActionBar();

            // Subscribed in OnCreate and removed in OnDestroy, so events are handled for the
            // activity's whole life, including while it is in the background.
            Singleton<UserController>.Instance.StateChanged      += UserControllerStateChanged;
            Singleton<UserController>.Instance.ControllerResponse += UserControllerResponse;

            // Accepts 4 to 30 characters with no whitespace: "1234" passes, while "123" and "12
            // 34" fail.
            pinNumberValidator = new RegexValidator("^\\S{4,30}$");
            lastNameValidator  = new MustNotBeNullOrEmpty();

            cardNumber         = FindViewById<EditText>(Resource.Id.CardNumber);
            cardNumber.Text    = Singleton<ProfileController>.Instance.Preferences.CardNumber;

            pinNumberInput          = FindViewById<TextField>(Resource.Id.PinNumber);
            lastNameInput           = FindViewById<TextField>(Resource.Id.LastName);
            lastNameInput.Text      = Singleton<ProfileController>.Instance.Preferences.LastName;

            lastNameInput.EditorAction += (sender, e) =>
            {
                e.Handled = false;

                // Only the Done action triggers a login and is marked handled; other actions fall
                // through to the default keyboard behavior.
                if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
                {
                    HandleLogin();
                    e.Handled = true;
                }
            };

            loginButton = FindViewById<Button>(Resource.Id.ButtonLogin);

            loginButton.Click += (object sender, EventArgs e) =>
            {
                HandleLogin();
            };

            forgotPin = FindViewById<TextView>(Resource.Id.ForgotPin);
            forgotPin.Click += async (sender, e) =>
            {
                // send forgot pin link
                progress.Show();
                // Uses the controller's stripped card number, not the text in the card field on
                // this screen.
                KickbackResponse<object> response = await Singleton<ZenleNia.NetworkManager>.Instance.KickbackApi.SendResetPinLink(Singleton<UserController>.Instance.CardnumberStripped);
                progress.Dismiss();

                AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.AlertDialogTheme);

                // Any status other than Success shows the message returned in the response.
                if (response.StatusCode != KickbackStatusCode.Success)
                {
                    // unable to send link
                    builder.SetTitle("Unable to send reset password link.");
                    builder.SetMessage(response.Message);
                }
                else
                {
                    // password reset link sent
                    builder.SetTitle("Reset password link sent.");
                    builder.SetMessage(Resource.String.password_reset_message);
                }

                // No click handler is given, so the button just closes the dialog.
                builder.SetNeutralButton("Okay", (EventHandler<DialogClickEventArgs>)null);
                builder.Show();
            };

            forgotPin.PaintFlags = forgotPin.PaintFlags | PaintFlags.UnderlineText;

            error = FindViewById<TextView>(Resource.Id.Error);

            pinNumberInput.OnError += OnError;
            lastNameInput.OnError += OnError;
            progress = new Progress(this);
        }

        private void OnError(TextFieldErrorEventArgs e)
        {
            // Both text fields report their errors into the single error view, prefixed with an
            // asterisk.
            error.Text = "* " + e.Error;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Focus goes to the PIN field on every resume, since the card number and last name are
            // prefilled in OnCreate.
            pinNumberInput.RequestFocus();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            Singleton<UserController>.Instance.StateChanged      -= UserControllerStateChanged;
            Singleton<UserController>.Instance.ControllerResponse -= UserControllerResponse;
        }

        private void HandleLogin()
        {
            // A second tap or Done press while a request is pending is ignored.
            if (GetLoginCalled())
            {
                Logger.Debug("HomeActivity: Already waiting for CheckCardNumber response.");
                return;
            }
            
            ShowLoginCalled(true);

            // Old errors are cleared first so that only the check failing now leaves a message.
            pinNumberInput.Error = null;
            lastNameInput.Error = null;

            // Only the first failing check sets an error: an empty PIN gets the required message
            // before the format check runs, and the last name is checked only once the PIN passes.
            if (string.IsNullOrEmpty(pinNumberInput.Text))
            {
                pinNumberInput.Error = GetString(Resource.String.login_pin_required_error);
            }
            else if (!pinNumberValidator.IsValid(pinNumberInput.Text))
            {
                pinNumberInput.Error = GetString(Resource.String.login_pin_invalid_error);
            }
            else if (!lastNameValidator.IsValid(lastNameInput.Text))
            {
                lastNameInput.Error = GetString(Resource.String.login_enter_last_name_error);
            }
            else
            {
                Singleton<UserController>.Instance.Cardnumber = cardNumber.Text;
                Singleton<UserController>.Instance.Pin = pinNumberInput.Text;
                Singleton<UserController>.Instance.LastName = lastNameInput.Text;

                // login
                Singleton<UserController>.Instance.TryLogin();
                // The progress dialog opens after the call and is dismissed by whichever
                // controller event arrives first.
                progress.Title      = GetString(Resource.String.login_progress_title);
                progress.Message    = GetString(Resource.String.login_progress_message);
                progress.Show();
                // Returns early so the pending flag stays set until the controller answers.
                return;
            }

            // Reached only when a local check failed, so the user can try again at once.
            ShowLoginCalled(false);
        }

        public void UserControllerStateChanged(object sender, StateChangeEvent e)
        {
            // Every state change ends the pending request and closes the dialog, whatever the new
            // state is.
            ShowLoginCalled(false);
            progress.Dismiss();

            if (e.newState == UserStates.LoggedIn)
            {
                // Saves the card number, last name and PIN; the third argument is empty here,
                // where ActivationCodeActivity passes the activation code.
                Singleton<ProfileController>.Instance.UpdatePreferences(Singleton<UserController>.Instance.Cardnumber, lastNameInput.Text, "", true, pinNumberInput.Text );

                Intent intent = Route.CreateRoute(this, "dashboard");
                // The task is cleared so that pressing back on the dashboard does not return to
                // login.
                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                StartActivity(intent);
            }
            else
            {
                Console.WriteLine("Unexpected state.");
            }
        }

        public void UserControllerResponse(object sender, ControllerResponseEvent e)
        {
            ShowLoginCalled(false);
            progress.Dismiss();

            switch (e.Response)
            {
                case ControllerUiResponse.LoginFailed:
                    // Only a failure on the "pin" field changes the screen: the PIN field gets the
                    // invalid message and the error view shows the controller's text; other fields
                    // and responses only end the pending state.
                    switch (e.Field)
                    {
                        case "pin":
                        pinNumberInput.Error = GetString(Resource.String.login_pin_invalid_error);

                        error.Text = e.ErrorMessage;
                        ShowLoginCalled(false);
                        break;
                    }
                    break;
            }
        }

        private void ShowLoginCalled(bool called)
        {
            showLoginCalled = called;
        }

        private bool GetLoginCalled()
        {
            return showLoginCalled;
        }
    }
}
