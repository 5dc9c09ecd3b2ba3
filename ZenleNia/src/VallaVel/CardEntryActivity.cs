/*
 * Collects a card number, reformats it into hyphen-separated groups of four digits, checks it
 * against the allowed lengths read from a string resource, and passes it to the UserController
 * singleton for a server check. Results come back asynchronously through the controller's
 * ControllerResponse and StateChanged events. These are subscribed in OnStart and removed in
 * OnStop, and the handlers route to the login, activation code, enroll or dashboard screens
 * through Route. A flag set in CheckNumber, and cleared on failed validation or on any controller
 * response, stops a second check from starting while one is outstanding. A saved PIN starts an
 * automatic login in OnCreate, and a "forgot card" dialog looks the card number up by phone
 * through the API.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Diagnostics;
using ZenleNia.Configuration.Strings;
using ZenleNia.Configuration.Settings;

using Android.Widget;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using Android.Preferences;
using ZenleNia;
using ZenleNia.Logging;
using KickbackValidations;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using TinyIoC;

namespace VallaVel
{
	/// <summary>
	/// MainLauncher makes this the app's entry screen, the layout is locked to portrait, and
	/// AdjustNothing keeps the window from resizing when the soft keyboard opens.
	/// </summary>
	[Activity (MainLauncher = true, WindowSoftInputMode = SoftInput.AdjustNothing, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class CardEntryActivity: DordeBex
	{
		/// <summary>
		/// Allowed card number lengths, defaulting to a single length of 16; OnCreate replaces them
		/// with the resource values sorted ascending, which MaxCardNumberLength depends on.
		/// </summary>
		public int[] CardNumberLengths { get; set; } = { 16 };
		/// <summary>
		/// Takes the last element, so it is the maximum only because the array is kept in ascending
		/// order; for {12, 16, 19} it yields 19, and an empty array would throw
		/// IndexOutOfRangeException.
		/// </summary>
		public int MaxCardNumberLength { get { return CardNumberLengths[CardNumberLengths.Length - 1]; } }

        /// <summary>
        /// Resolved once, when the activity instance is constructed.
        /// </summary>
        private IKickbackApi Api = Singleton<NetworkManager>.Instance.KickbackApi;

		private TextField CardNumberInput;
		private TextView Message;
		private Button doneButton;
        private WaitingButtonBehavior waitingButtonBehavior;
        private Util.Progress progress;

        private TextView forgotCard;

        private Button cardlessEnrollmentButton;
        private LinearLayout cardlessEnrollmentLayout;

        /// <summary>
        /// True while a card check is outstanding; read and written only through
        /// GetCardNumberCalled and SetCardNumberCalled.
        /// </summary>
        private bool showCardNumberCalled = false;

        /// <summary>
        /// Both are resolved from the TinyIoC container at construction; SM supplies dialog texts
        /// by string key.
        /// </summary>
        public ISettingsManager Settings = TinyIoCContainer.Current.Resolve<ISettingsManager>();
        public IStringManager SM = TinyIoCContainer.Current.Resolve<IStringManager>();

        protected override async void OnCreate (Android.OS.Bundle bundle)
		{
			base.OnCreate (bundle);

            if (Intent.Extras != null)
            {
                foreach (var key in Intent.Extras.KeySet())
                {
                    var value = Intent.Extras.GetString(key);
                    Android.Util.Log.Debug("Key: {0} Value: {1}", key, value);
                }
            }

            Xamarin.FormsMaps.Init(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity, null);
            SetContentView (Resource.Layout.CardEntry);

			//get the text of card lengths from string resources
			var cardLengthsString = Resources.GetString(Resource.String.card_lengths);

			// A resource value of "19, 16" splits into "19" and " 16", is trimmed and parsed to
			// {19, 16}, then sorted to {16, 19}; a non-numeric entry makes Int32.Parse throw, and
			// the catch rethrows it unchanged out of OnCreate.
			try
			{
                // check before parsing and returning to make sure it's not null or empty
                if (cardLengthsString != null && cardLengthsString.Length > 0)
                {
                    // convert the comma-separated string to an array, removing the whitespace
                    var cardLengths = cardLengthsString.Split(',')
                                                        .Select(x => x.Trim())
                                                        .Select(y => Int32.Parse(y)).ToArray();
                    // order ascending
                    CardNumberLengths = cardLengths.OrderBy(n => n).ToArray();
                }
			}
			catch (Exception)
			{
				throw;
			}

			CardNumberInput = FindViewById<TextField> (Resource.Id.CardNumber);
			Message = FindViewById<TextView> (Resource.Id.Message);
			doneButton = FindViewById<Button> (Resource.Id.DoneButton);

            forgotCard = FindViewById<TextView>(Resource.Id.ForgotCard);

            cardlessEnrollmentButton = FindViewById<Button>(Resource.Id.CardlessEnrollmentButton);
            cardlessEnrollmentLayout = FindViewById<LinearLayout>(Resource.Id.CardlessEnrollmentLayout);

            // The stored number is set before the AfterTextChanged handler is attached, so this
            // prefill is not reformatted.
            CardNumberInput.Text = Singleton<ProfileController>.Instance.Preferences.CardNumber;
			CardNumberInput.AfterTextChanged += new EventHandler<Android.Text.AfterTextChangedEventArgs> (HandleTextChanged);
            CardNumberInput.EditorAction += HandleEditorAction;

            progress = new Util.Progress(this);

            // The task from OnButtonPress is handed to TaskUtils.Concurrent rather than awaited
            // inside the click handler.
            doneButton.Click += (object sender, EventArgs e) =>
			{
				TaskUtils.Concurrent(OnButtonPress());
			};

            // A saved PIN triggers an automatic login with the stored card, PIN and last name; the
            // outcome is expected through the StateChanged subscription made in OnStart, whose
            // handler dismisses this progress.
            if (!String.IsNullOrEmpty(Singleton<ProfileController>.Instance.Preferences.PinNumber))
            {
                Singleton<UserController>.Instance.Cardnumber = Singleton<ProfileController>.Instance.Preferences.CardNumber;
                Singleton<UserController>.Instance.Pin = Singleton<ProfileController>.Instance.Preferences.PinNumber;
                Singleton<UserController>.Instance.LastName = Singleton<ProfileController>.Instance.Preferences.LastName;
                Singleton<UserController>.Instance.TryLogin();
                progress.Title = Resources.GetString(Resource.String.login_progress_title);
                progress.Message = Resources.GetString(Resource.String.login_progress_message);
                progress.Show();
            }

            forgotCard.Click += (object sender, EventArgs e) => 
            {
                var builder = new AlertDialog.Builder(this, Resource.Style.AlertDialogTheme);
                builder.SetTitle(SM["card_entry_forgot_card_title"]);
                var phoneView = this.LayoutInflater.Inflate(Resource.Layout.TextInputDialog, null);
                builder.SetView(phoneView);

                builder.SetPositiveButton(SM["global_ok_button"], async (dialog, ev) =>
                {
                    var phone = phoneView.FindViewById<TextField>(Resource.Id.PhoneNumber);

                    // Keeps digits only, so "(555) 010-0199" becomes "5550100199" before the
                    // lookup.
                    var cleanPhone = Regex.Replace(phone.Text, "[^0-9]", "");

                    progress.Title = SM["card_entry_forgot_card_progress"];
                    progress.Show();

                    var response = await Api.CardFromPhone(cleanPhone);

                    progress.Dismiss();

                    // A non-success status or a missing Data payload counts as failure, and the
                    // server's message is shown as the dialog text.
                    if (response.Status != (int)KickbackStatusCode.Success || response.Data == null)
                    {
                        var errorDialog = new AlertDialog.Builder(this, Resource.Style.AlertDialogTheme);

                        errorDialog.SetTitle(SM["card_entry_forgot_card_error"]);
                        errorDialog.SetMessage(response.Message);
                        errorDialog.SetNegativeButton(SM["global_ok_button"], (EventHandler<DialogClickEventArgs>)null);

                        errorDialog.Show();

                        return;
                    }

                    var cardNumber = response.Data.CardNumber;

                    // Setting the text fires HandleTextChanged, so the returned number is
                    // hyphenated and cut to the maximum length like typed input.
                    CardNumberInput.Text = cardNumber;
                });

                builder.SetNegativeButton(SM["global_cancel_button"], (dialog, ev) => 
                {
                });

                builder.Show();
            };

            // Underlines the text so it reads as a link.
            forgotCard.PaintFlags |= PaintFlags.UnderlineText;

            // Clears the controller's card number before routing to enrollment, so enrollment
            // starts without a card.
            cardlessEnrollmentButton.Click += (object sender, EventArgs e) =>
            {
                Singleton<UserController>.Instance.Cardnumber = "";
                var intent = Route.CreateRoute(this, "enroll");
                StartActivity(intent);
            };

            // One setting shows or hides both the cardless enrollment block and the forgot-card
            // link together.
            if (Settings["enable_cardless_enrollment"].BoolValue)
            {
                cardlessEnrollmentLayout.Visibility = ViewStates.Visible;
                forgotCard.Visibility = ViewStates.Visible;
            }
            else
            {
                cardlessEnrollmentLayout.Visibility = ViewStates.Gone;
                forgotCard.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Handlers are attached only between OnStart and OnStop, so a controller event raised
        /// while the activity is stopped is not handled here.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            //subscribe to events
            Singleton<UserController>.Instance.ControllerResponse += UserControllerResponse;
            Singleton<UserController>.Instance.StateChanged += UserControllerStateChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            //unsubscribe from events
            Singleton<UserController>.Instance.ControllerResponse -= UserControllerResponse;
            Singleton<UserController>.Instance.StateChanged -= UserControllerStateChanged;
        }

        /// <summary>
        /// Card checking from the Done button is gated on location permission; if permission is
        /// refused nothing further happens and no message is shown.
        /// </summary>
        protected async Task OnButtonPress()
        {
            var hasPermissions = await RequestLocationsPermissions();

            if (hasPermissions)
            {
                CheckNumber();
            }
        }

        /// <summary>
        /// Returns true only when the final status is Granted; any exception from the permission
        /// plugin yields false.
        /// </summary>
        protected async Task<bool> RequestLocationsPermissions()
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);

                if (status != PermissionStatus.Granted)
                {
                    await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Location);
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location);
                    // The request returns a dictionary keyed by permission, and the location entry
                    // becomes the new status.
                    status = results[Permission.Location];
                }

                if (status == PermissionStatus.Granted)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Rewrites the field's text on every change: "1234 5678 9012 3456 7" with a maximum of 16
        /// becomes digits "1234567890123456", then "1234-5678-9012-3456".
        /// </summary>
        private void HandleTextChanged (object sender, Android.Text.AfterTextChangedEventArgs e)
		{
			// Detached while editing because Clear and Append on the Editable raise
			// AfterTextChanged again, which would re-enter this handler; it is reattached at the
			// end.
			CardNumberInput.AfterTextChanged -= HandleTextChanged;

			//remove non-numbers
			var justNumbers = new Regex("[^0-9]").Replace (e.Editable.ToString (), "");

			//limit the length to the maximum specified number
			if (justNumbers.Length > MaxCardNumberLength) {
				justNumbers = justNumbers.Substring (0, MaxCardNumberLength);
			}

			e.Editable.Clear ();
			//write out the text with hyphens for readability
			for (int i = 0; i < justNumbers.Length; i++) {
				e.Editable.Append (justNumbers [i]);
				int position = i + 1; //start at 1, not 0
				// A hyphen follows every fourth digit except at the end, so 8 digits give
				// "1234-5678" with no trailing hyphen and 9 digits give "1234-5678-9".
				if (position % 4 == 0 && position != justNumbers.Length) {
					e.Editable.Append ('-');
				}
			}

			CardNumberInput.AfterTextChanged += HandleTextChanged;
		}

        /// <summary>
        /// Forwards the result to the permissions plugin so the awaited RequestPermissionsAsync in
        /// RequestLocationsPermissions can complete.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        /// <summary>
        /// The keyboard's Done action runs CheckNumber directly, without the location permission
        /// request that the Done button goes through; other actions are left unhandled.
        /// </summary>
        private void HandleEditorAction(object sender, Android.Widget.TextView.EditorActionEventArgs e)
		{
			e.Handled = false;
			if (e.ActionId == Android.Views.InputMethods.ImeAction.Done) 
			{
				CheckNumber ();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Sets the in-progress flag before validating; it stays set while the controller check
		/// runs and is cleared either on invalid input below or in UserControllerResponse.
		/// </summary>
		private void CheckNumber()
		{
			if (GetCardNumberCalled ()) {
				Logger.Debug ("HomeActivity: Already waiting for CheckCardNumber response.");
				return;
			}

			// prevent the response from having a lag between the status change and the controller response
			SetCardNumberCalled (true);

			var validator = new KickbackCardValidator(CardNumberLengths);

			if (validator.IsValid(CardNumberInput.Text)) 
			{
                // The text as displayed, hyphens included, is what the validator saw and what the
                // controller receives; the answer arrives through ControllerResponse.
                Singleton<UserController>.Instance.Cardnumber = CardNumberInput.Text;
				Singleton<UserController>.Instance.CheckCardNumber ();

				//show a loading spinner/progress bar
				progress.Title = GetString (Resource.String.card_entry_progress_title);
				progress.Message = GetString (Resource.String.card_entry_progress_message);
				progress.Show();
			} 
			else 
			{
				// Separates a blank field from a wrong length so each gets its own error text.
				var mustNotBeNullOrEmptyValidator = new MustNotBeNullOrEmpty ();
				if (! mustNotBeNullOrEmptyValidator.IsValid (CardNumberInput.Text)) 
				{
                    CardNumberInput.Error = GetString (Resource.String.card_entry_blank_card_number_error);
					Message.Text = GetString (Resource.String.card_entry_blank_card_number_error);
				} 
				else 
				{
                    // For lengths {12, 16, 19} and a separator string "or" this gives "12, 16 or
                    // 19", which is inserted into the length error message.
                    var lengthsString = LengthsString (GetString (Resource.String.global_comma_list_end_separator_optional));
                    var errorString = GetString (Resource.String.card_entry_number_lengths_error).FormatWith (new { cardLengths = lengthsString });
                    CardNumberInput.Error = errorString;
					Message.Text = errorString;
				}

                //We can try again.
                SetCardNumberCalled(false);
			}
        }

		/// <summary>
		/// Dismisses the progress for any state change, and on LoggedIn opens the dashboard in a
		/// fresh task so Back does not return to card entry.
		/// </summary>
		public void UserControllerStateChanged (object sender, StateChangeEvent e)
		{
			progress.Dismiss ();
			if (e.newState == UserStates.LoggedIn) 
			{
				progress.Dismiss ();
				var intent = Route.CreateRoute(this, "dashboard");
                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
				StartActivity (intent);
			} 
			else 
			{
                System.Console.WriteLine("Unexpected state.");
			}
		}

		/// <summary>
		/// Clears the in-progress flag first, so a new check can start after any response,
		/// including the ones that move on to another screen.
		/// </summary>
		public void UserControllerResponse (object sender, ZenleNia.ControllerResponseEvent e)
		{
            SetCardNumberCalled(false);
			switch(e.Response)
			{
			// The progress is left showing here; this branch only asks the controller whether an
			// activation code exists.
			case ControllerUiResponse.CardNotRegistered:
				{
                    Singleton<UserController>.Instance.HasActivationCode();
					break;
				}
			// Saves the card with no activation code before opening the login screen.
			case ControllerUiResponse.CardRegistered:
				{
					Message.Text = GetString (Resource.String.card_entry_success);
					StorePreferences("");
					progress.Dismiss();
                    var intent = Route.CreateRoute(this, "login");
					StartActivity (intent);
					break;
				}
			case ControllerUiResponse.InvalidCard:
				{
					// This branch and LockedDevice post their view updates through RunOnUiThread.
					RunOnUiThread(() =>
					{
						Logger.Debug("Error is: " + e.ErrorMessage);
						Message.Text = e.ErrorMessage;

                        //Note that the user should re-enter
                        CardNumberInput.SetError(e.ErrorMessage);

						progress.Dismiss();
					});
					break;
				}
			case ControllerUiResponse.LockedDevice:
				{
					RunOnUiThread(() =>
						{
							Logger.Debug("Error is: " + e.ErrorMessage);
							Message.Text = e.ErrorMessage;

							progress.Dismiss();
						});
					break;
				}
            case ControllerUiResponse.ActivationCodeExists:
                {
                    // When preferences do not mark the card as having an activation code and the
                    // stored card matches the one being checked, the stored activation code is
                    // sent for verification instead of asking the user for it.
                    if (!Singleton<ProfileController>.Instance.Preferences.CardHasActivationCode && Singleton<ProfileController>.Instance.Preferences.CardNumber == Singleton<UserController>.Instance.Cardnumber)
                    {
                        // use the activation code from the config and verify it with the server before prompting user to enter activation code
                        Singleton<UserController>.Instance.ActivationCode = Singleton<ProfileController>.Instance.Preferences.ActivationCode;
                        Singleton<UserController>.Instance.CheckActivationCode();
                    }
                    else
                    {
                        progress.Dismiss();
                        var intent = Route.CreateRoute(this, "activation_code");
                        StartActivity(intent);
                    }
                    break;
                }
            case ControllerUiResponse.NoActivationCode:
                {
                    progress.Dismiss();
                    var phone = e.ErrorMessage; //In this case, the response is the customer's phone number
                    // The phone value goes to StorePreferences, which, being non-empty, saves it
                    // in the activation-code slot with the flag false.
                    StorePreferences(phone);

                    // The mrt_enrollment_redirect setting chooses enrollment; otherwise the
                    // dashboard opens in a cleared task, the same routing as ActivationCodeValid.
                    if (Settings["mrt_enrollment_redirect"].BoolValue)
                    {
                        var intent = Route.CreateRoute(this, "enroll");
                        StartActivity(intent);
                    }
                    else
                    {
                        var intent = Route.CreateRoute(this, "dashboard");
                        intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                        StartActivity(intent);
                    }
                    break;
                }
			case ControllerUiResponse.ActivationCodeValid:
                {
                    progress.Dismiss();

                    if (Settings["mrt_enrollment_redirect"].BoolValue)
                    {
                        var intent = Route.CreateRoute(this, "enroll");
                        StartActivity(intent);
                    }
                    else
                    {
                        var intent = Route.CreateRoute(this, "dashboard");
                        intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                        StartActivity(intent);
                    }
                    break;
                }
			case ControllerUiResponse.ActivationCodeInvalid:
				{
					progress.Dismiss();

					CardNumberInput.SetError(GetString(Resource.String.activation_code_invalid_error_message));
					Message.Text = GetString (Resource.String.activation_code_invalid_error_message);
					break;
				}
			case ControllerUiResponse.LoginFailed:
				{
					progress.Dismiss();

					// Only the "pin" field gets an error message; other fields just dismiss the
					// progress.
					switch (e.Field) {
					case "pin": 
						{
							CardNumberInput.Error = GetString(Resource.String.login_pin_invalid_error);
							Message.Text = GetString (Resource.String.login_pin_invalid_error);
							break;
						}
					}

					break;
				}
			default:
				{
					break;
				}
            }
        }

		/// <summary>
		/// A null or empty code saves the card with an empty code and the flag true; a non-empty
		/// code is saved with the flag false; the PIN and last name are written as empty in both
		/// cases.
		/// </summary>
		private void StorePreferences(string activationCode = "")
		{
            if (!String.IsNullOrEmpty(activationCode))
            {
                // has activation code
                Singleton<ProfileController>.Instance.UpdatePreferences(CardNumberInput.Text, "", activationCode, false, "");
            }
            else
            {
                // doesn't have activation code
                Singleton<ProfileController>.Instance.UpdatePreferences(CardNumberInput.Text, "", "", true, "");
            }
		}

        private void SetCardNumberCalled(bool called)
        {
            showCardNumberCalled = called;
        }

        private bool GetCardNumberCalled()
        {
            return showCardNumberCalled;
        }

        /// <summary>
        /// Joins the lengths with ", " and swaps the last ", " for " last ", so {16, 19} with "or"
        /// becomes "16 or 19"; a single length has no comma and is returned unchanged.
        /// </summary>
        public string LengthsString(string last)
        {
            var result = string.Join(", ", CardNumberLengths.Select(x => x.ToString()).ToArray());

            // add the last string to the end of the list such as 'or'
            var lastIndex = result.LastIndexOf(",");

            if (lastIndex != -1)
            {
                result = result.Remove(lastIndex, 2).Insert(lastIndex, " " + last + " ");
            }

            return result;
        }
    }
}
