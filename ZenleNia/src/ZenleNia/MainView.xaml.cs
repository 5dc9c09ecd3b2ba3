/*
 * Builds the main profile screen. The page sets a MainViewModel as its binding context, and the
 * view model supplies localized labels, colors, settings-driven visibility flags and font sizes.
 * Its navigation commands post MessagingCenter messages instead of navigating themselves. When the
 * view appears, it hides the navigation bar, loads profile data, publishes the balance and
 * transactions, raises change notices for the visibility properties that depend on login state,
 * and registers for push notifications. On Android it also watches user state changes between
 * appearing and disappearing, so it can post a logout message.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using TinyIoC;

namespace ZenleNia
{
	public partial class MainView : BasePage
	{
		private BoxView box;

		public MainView ()
		{
			// The binding context is assigned before InitializeComponent, so bindings created
			// while the XAML loads resolve against this view model straight away.
			this.BindingContext = new MainViewModel();

			InitializeComponent ();
			SetFont ();
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();
		}
	}

	public class MainViewModel : ViewModel
	{
        #region Members and Properties
        private Command clubStatusCommand;
        private Command gameStatusCommand;
        private Command specialOffersCommand;
        private Command settingsCommand;
        private Command enrollCommand;
        private Command yourPointsCommand;
        private Command logoutCommand;
        private Command cancelCommand;
        private Command paymentEnrollmentCommand;
        /// <summary>
        /// Each command is built on its first read and cached. It sends a message string with this
        /// view model as sender, and subscribers must match the text exactly, including the
        /// lowercase "to" in the payment message. LogoutCommand is the exception: it calls the user
        /// controller directly. CancelCommand sends the same "Logout User" message that
        /// HandleStateChanged sends.
        /// </summary>
        public Command ClubStatusCommand { get { if (clubStatusCommand == null) { clubStatusCommand = new Command(() => { MessagingCenter.Send(this, "Navigate To Clubs"); }); } return clubStatusCommand; } }
        public Command GameStatusCommand { get { if (gameStatusCommand == null) { gameStatusCommand = new Command(() => { MessagingCenter.Send(this, "Navigate To Game Status"); }); } return gameStatusCommand; } }
        public Command SpecialOffersCommand { get { if (specialOffersCommand == null) { specialOffersCommand = new Command(() => { MessagingCenter.Send(this, "Navigate To Special Offers"); }); } return specialOffersCommand; } }
        public Command SettingsCommand { get { if (settingsCommand == null) { settingsCommand = new Command(() => { MessagingCenter.Send(this, "Navigate To Settings"); }); } return settingsCommand; } }
        public Command EnrollCommand { get { if (enrollCommand == null) { enrollCommand = new Command(() => { MessagingCenter.Send(this, "Navigate To Enrollment"); }); } return enrollCommand; } }
        public Command YourPointsCommand { get { if (yourPointsCommand == null) { yourPointsCommand = new Command(() => { MessagingCenter.Send(this, "Navigate To Your Points"); }); } return yourPointsCommand; } }
        public Command LogoutCommand { get { if (logoutCommand == null) { logoutCommand = new Command(() => { Singleton<UserController>.Instance.TryLogout(); }); } return logoutCommand; } }
        public Command CancelCommand { get { if (cancelCommand == null) { cancelCommand = new Command(() => { MessagingCenter.Send(this, "Logout User"); }); } return cancelCommand; } }
        public Command PaymentEnrollmentCommand { get { if (paymentEnrollmentCommand == null) { paymentEnrollmentCommand = new Command(() => { MessagingCenter.Send(this, "Navigate to Payment Enrollment"); }); } return paymentEnrollmentCommand; } }

		/// <summary>
		/// Field initializers resolve these managers from the container when the view model is
		/// constructed. The interfaces must already be registered before a MainView is created.
		/// </summary>
		private Configuration.Strings.IStringManager SM = TinyIoCContainer.Current.Resolve<Configuration.Strings.IStringManager> ();
		private Configuration.Colors.IColorManager FCM = TinyIoCContainer.Current.Resolve<Configuration.Colors.IColorManager>();
		private Configuration.Settings.ISettingsManager Settings = TinyIoCContainer.Current.Resolve<Configuration.Settings.ISettingsManager> ();

		public string PointsLabel { get { return this.SM ["profile_your_points_banner"]; } }
		/// <summary>
		/// "--" is shown until OnViewAppearing replaces it with the fetched balance.
		/// </summary>
		private string balance = "--";
		public string Balance { get { return this.balance; } set { this.SetProperty (ref this.balance, value, "Balance"); } }
		public string GameStatusButton { get { return this.SM ["profile_game_status_main_button"]; } }
		public string ClubStatusButton { get { return this.SM ["profile_club_status_main_button"]; } }
		public string SpecialOffersButton { get { return this.SM ["profile_special_offers_main_button"]; } }
		public string SettingsButton { get { return this.SM ["profile_settings_main_button"]; } }
		public string YourPointsButton { get { return this.SM ["profile_your_points_main_button"]; } }

		/// <summary>
		/// Recomputed from the user controller's stripped card number on every read. No change
		/// notice is raised for it in this class.
		/// </summary>
		public string CardNumber { get { return BarcodeUtils.Kickback2UPC_A( Singleton<UserController>.Instance.CardnumberStripped ); } }

		public Color LabelColor { get { return this.FCM ["label_text_color"]; } }

		public string LogoutButton { get { return this.SM ["profile_logout_button"]; } }
		public string EnrollButton { get { return this.SM ["profile_enroll_now_button"]; } }
		public string CancelButton { get { return this.SM ["profile_cancel_button"]; } }
		public Color ButtonBackgroundColor { get { return this.FCM ["button_background_color"]; } }
		public Color MainButtonBackgroundColor { get { return this.FCM ["main_screen_button_background_color"]; } }
		public Color ButtonTextColor { get { return this.FCM ["button_text_color"]; } }
		public Color MainScreenButtonTextColor { get { return this.FCM ["main_screen_button_text_color"]; } }

		public string PaymentButtonTitle { get { return this.SM["payment_title"]; } }
		/// <summary>
		/// True only when the user is logged in, payment display is allowed and payment is not yet
		/// enabled.
		/// </summary>
		public bool ShowPaymentButton { get { return Singleton<UserController>.Instance.UserState == UserStates.LoggedIn && Singleton<UserController>.Instance.DisplayPayment && !Singleton<UserController>.Instance.PaymentEnabled; } }


		/// <summary>
		/// A new options object with a fixed size of 450 by 60 is returned on every read.
		/// </summary>
		public ZXing.Common.EncodingOptions BarcodeOptions { 
			get
			{
				return new ZXing.Common.EncodingOptions { 
					Height = 60, 
					Width = 450
				};
			}
		}
		private List<Issue> transactions = new List<Issue> ();

		public List<Issue> Transactions { get { return this.transactions; } set { this.SetProperty (ref this.transactions, value, "Transactions"); } }
		public string TransactionsLabel { get { return this.SM ["profile_transaction_activity_label"]; } }

		/// <summary>
		/// Reads the same setting as ShowSecondaryLogo, so exactly one of the two is true: a value
		/// of 1 shows points, and any other value shows the logo.
		/// </summary>
		public bool ShowPoints { get { return this.Settings ["main_screen_show_points"].IntValue == 1; } }
		public bool ShowSecondaryLogo { get { return this.Settings ["main_screen_show_points"].IntValue != 1; } }

		public bool EnrollHeadingVisible { get { return Singleton<UserController>.Instance.UserState == UserStates.NotLoggedIn && !string.IsNullOrWhiteSpace(this.EnrollHeading); } }
		public bool EnrollVisible { get { return Singleton<UserController>.Instance.UserState == UserStates.NotLoggedIn; } }
		public bool LogoutVisible { get { return Singleton<UserController>.Instance.UserState == UserStates.LoggedIn; } }
		/// <summary>
		/// Transactions are shown only in points mode. In that mode, an empty list switches to
		/// ShowNoTransactions; in logo mode, both are false.
		/// </summary>
		public bool ShowTransactions { get { return this.Transactions.Count > 0 && !this.ShowSecondaryLogo; } }
		public bool ShowNoTransactions { get { return this.Transactions.Count == 0 && !this.ShowSecondaryLogo; } }

		public string EnrollText { get { return this.SM ["profile_info_text_1"]; } }
		public string EnrollHeading { get { return this.SM ["profile_info_heading"]; } }

		public Color BannerColor { get { return this.FCM ["main_banner_light_color"];  } }

		/// <summary>
		/// The scale is read once, at construction. The font sizes multiply their base size by it,
		/// so a scale of 1.5 gives a points font of 90 and a points label of 45.
		/// </summary>
		double scale = (TinyIoCContainer.Current.Resolve<ZenleNia.IScale>().GetScale());
		public double PointsLabelFontSize { get { return 30 * scale; } }
		public double PointsFontSize { get { return 60 * scale; } }
		public double EnrollHeadingFontSize { get { return 25 * scale; } }
		public double EnrollTextFontSize { get { return Device.GetNamedSize (NamedSize.Body, typeof(Label)) * scale; } }
        #endregion

        //Constructor
        public MainViewModel()
        {
        }

		/// <summary>
		/// The profile fetch is awaited before anything is published. The balance is formatted with
		/// en-US grouping and no decimals, so 1234567 becomes "1,234,567". The visibility
		/// properties are computed from other state rather than set, so each is notified by name
		/// here to make bindings re-read it.
		/// </summary>
		public override async void OnViewAppearing ()
		{
			MessagingCenter.Send(this, "Hide Navigation Bar");
			base.OnViewAppearing ();

			// Android subscribes here and unsubscribes in OnViewDisappearing. Each appearance must
			// be matched by one disappearance, or the handler is attached more than once.
			if(Device.RuntimePlatform == "Android")
				Singleton<UserController>.Instance.StateChanged += HandleStateChanged;
			
			await Singleton<ProfileController>.Instance.GetProfileInfo ();
			this.Balance = Singleton<ProfileController>.Instance.Balance.ToString("N0", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
			this.Transactions = Singleton<ProfileController>.Instance.Issues;
			this.NotifyPropertyChanged ("ShowTransactions");
			this.NotifyPropertyChanged ("ShowNoTransactions");
			this.NotifyPropertyChanged("EnrollVisible");
			this.NotifyPropertyChanged("EnrollHeadingVisible");
			this.NotifyPropertyChanged("LogoutVisible");
			TinyIoCContainer.Current.Resolve<INotificationService>().RegisterForPushNotifications();
		}
		public override async void OnViewDisappearing()
		{
			if(Device.RuntimePlatform == "Android")
		        Singleton<UserController>.Instance.StateChanged -= HandleStateChanged;
		}
		/// <summary>
		/// Only a transition to NotLoggedIn reacts, by posting the same "Logout User" message used
		/// by CancelCommand.
		/// </summary>
		private void HandleStateChanged (object sender, StateChangeEvent e)
		{
			if(e.newState ==  UserStates.NotLoggedIn)
				MessagingCenter.Send<MainViewModel>(this, "Logout User");
		}
	}

	/// <summary>
	/// Base for view models, with no-op appearing and disappearing hooks that subclasses override.
	/// The protected constructor allows only derived instances.
	/// </summary>
	public abstract class ViewModel : ObservableObject
	{

		public virtual void OnViewAppearing () {
		}

		public virtual void OnViewDisappearing () {
		}

		protected ViewModel () {}
	}
}
