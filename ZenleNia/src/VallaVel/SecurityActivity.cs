/*
 * Asks the signed-in user to re-enter card number, PIN and last name before opening settings;
 * FormsNavigation routes here rather than straight to settings. The form, the validators and the
 * pending-request flag work as in LoginActivity. HandleLogin, however, calls ValidatePin on the
 * shared user controller instead of logging in. Only controller responses are subscribed, from
 * OnCreate to OnDestroy, and a success opens settings and finishes this screen. The forgot-PIN
 * link opens a web page instead of calling the API.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using ZenleNia;
using VallaVel.Util;
using ZenleNia.Logging;
using KickbackValidations;

namespace VallaVel
{
	[Activity (Label = "", Icon = "@drawable/launch_icon", WindowSoftInputMode = Android.Views.SoftInput.StateVisible, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SecurityActivity : DordeBex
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
        /// Set when a check starts and cleared on a local failure or any controller response, so
        /// repeated taps cannot send overlapping checks.
        /// </summary>
        private bool showLoginCalled;

        protected override void OnCreate (Android.OS.Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.Security);
            SetUpActionBar();

            // Only responses are handled; state changes from the controller are not watched here.
            Singleton<UserController>.Instance.ControllerResponse += UserControllerResponse;
            
            // Same rule as login: 4 to 30 non-whitespace characters, so "12345" passes and "12 45"
            // fails.
            pinNumberValidator = new RegexValidator("^\\S{4,30}$");
            lastNameValidator  = new MustNotBeNullOrEmpty();

            cardNumber         = FindViewById<EditText>(Resource.Id.CardNumber);
            // Prefilled from saved preferences; HandleLogin copies whatever is in this field into
            // the controller.
            cardNumber.Text    = Singleton<ProfileController>.Instance.Preferences.CardNumber;

            pinNumberInput          = FindViewById<TextField>(Resource.Id.PinNumber);
            lastNameInput           = FindViewById<TextField>(Resource.Id.LastName);
            lastNameInput.Text      = Singleton<ProfileController>.Instance.Preferences.LastName;
            		
			lastNameInput.EditorAction += (sender, e) =>
			{
				e.Handled = false;

				// The Done key submits just like the button; other editor actions are left
				// unhandled.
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
            forgotPin.Click += (sender, e) =>
            {
                // The page address and title both come from string resources and are passed to the
                // web screen as extras.
                string url = this.Resources.GetString(Resource.String.forgot_pin_url);
                Intent intent = Route.CreateRoute(this, "web");
                intent.PutExtra(WebActivity.TITLE, GetString(Resource.String.web_forgot_pin_title));
                intent.PutExtra(WebActivity.URL, url);
                StartActivity(intent);
            };

            forgotPin.PaintFlags = forgotPin.PaintFlags | PaintFlags.UnderlineText;

            error = FindViewById<TextView>(Resource.Id.Error);

            pinNumberInput.OnError += OnError;
            lastNameInput.OnError += OnError;
            progress = new Progress(this);
		}

        private void OnError(TextFieldErrorEventArgs e)
        {
            error.Text = "* " + e.Error;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Focus lands on the PIN field, the one field not prefilled in OnCreate.
            pinNumberInput.RequestFocus();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            Singleton<UserController>.Instance.ControllerResponse -= UserControllerResponse;
        }

        private void HandleLogin()
        {
            // A tap while a check is pending is ignored.
            if (GetLoginCalled())
            {
                Logger.Debug("HomeActivity: Already waiting for CheckCardNumber response.");
                return;
            }
            
            ShowLoginCalled(true);

            pinNumberInput.Error = null;
            lastNameInput.Error = null;

            // Checked in order, so only the first failure gets a message: an empty PIN, then a bad
            // PIN format, then an empty last name.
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

                // validate pin
                Singleton<UserController>.Instance.ValidatePin();
                // The dialog is dismissed at the start of UserControllerResponse, whatever the
                // outcome.
                progress.Title      = GetString(Resource.String.login_progress_title);
                progress.Message    = GetString(Resource.String.login_progress_message);
                progress.Show();
                // Leaves the flag set so that the response handler is what clears it.
                return;
            }

            // Reached only after a local failure, which ends the attempt.
            ShowLoginCalled(false);
        }

        public void UserControllerResponse(object sender, ControllerResponseEvent e)
        {
            ShowLoginCalled(false);
            progress.Dismiss();

            switch (e.Response)
            {
                // login endpoint for switching accounts (SecurityActivity)
                case ControllerUiResponse.ValidatePinSucceeded:
                    // Settings is opened from the base context, and this screen finishes so that
                    // pressing back in settings does not return to PIN entry.
                    Intent intent = Route.CreateRoute(this.BaseContext, "settings");
                    StartActivity(intent);
                    Finish();
                    break;
                case ControllerUiResponse.ValidatePinFailed:
                    // Only a failure on the "pin" field shows feedback: the invalid-PIN message on
                    // the field and the controller's message in the error view.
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
