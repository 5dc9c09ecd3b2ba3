/*
 * Runs an abstract Android form that collects a user's name, birth date, address, contact details,
 * security answers and PIN, checks them, and copies them into the shared UserController instance.
 * OnCreate binds the views and fills the spinners, several of which have a placeholder at position
 * 0. It then wires the birth-date and country handlers and calls the subclass's Init. Changing the
 * birth date shows or hides the alcohol and tobacco opt-ins, and changing the country swaps the
 * state list between US states and Canadian provinces. OnSubmit runs AllFieldsAreValid, which
 * records the first failing view in firstError, and passes control to OnValidDataSubmitted only
 * when nothing failed. SubmitInfo, left for subclasses to call, copies the fields into
 * UserController and ends by calling the abstract SaveData.
 */
using VallaVel.Adapters;
using VallaVel.Util;
using ZenleNia;
using System;
using System.Linq;

namespace VallaVel
{
    /// <summary>
    /// Subclasses supply three methods: Init for extra setup once every view is bound,
    /// OnValidDataSubmitted for what follows a passing submit, and SaveData for storing after
    /// SubmitInfo has copied the values. They may also override AllFieldsAreValid.
    /// </summary>
    public abstract class PersonalInfoActivity : DordeBex
    {
        public static bool CityRequired { get; set; } = true;
        public static bool AddressRequired { get; set; } = true;
        /// <summary>
        /// Read by AllFieldsAreValid: when false, the city field is not checked for emptiness.
        /// Being static, the setting is shared by every instance of every subclass.
        /// </summary>
        public static bool HACK_CityRequired { get; set; } = true;
        public static bool HACK_AddressRequired { get; set; } = true;

        protected Android.Widget.TextView mainTitle;
        protected Android.Widget.Spinner prefixInput;
        protected TextField firstNameInput;
        protected TextField lastNameInput;
        protected Android.Widget.Spinner dayInput;
        protected Android.Widget.Spinner monthInput;

        protected Android.Widget.Spinner yearInput;
        protected TextField addressLine1Input;
        protected TextField addressLine2Input;
        protected TextField zipInput;
        protected Android.Widget.Spinner countryInput;
        protected TextField cityInput;
        protected Android.Widget.TextView stateLabel;
        protected Android.Widget.Spinner stateInput;
        protected TextField emailInput;
        protected Android.Widget.CheckBox emailCheckBox;

        protected TextField phoneInput;
        protected Android.Widget.CheckBox phoneCheckbox;
        protected Android.Widget.Spinner firstSecurityQuestionInput;
        protected TextField firstSecurityAnswerInput;
        protected Android.Widget.Spinner secondSecurityQuestionInput;
        protected TextField secondSecurityAnswerInput;
        protected TextField pinInput;
        protected TextField reEnterPinInput;
        protected Android.Widget.Button submitButton;
        protected Android.Widget.TextView message;
        protected Progress progress;

        protected Android.Widget.CheckBox alcoholCheckbox;
        protected Android.Widget.CheckBox tobaccoCheckbox;

        protected Android.Widget.TextView alcoholCheckboxText;
        protected Android.Widget.TextView tobaccoCheckboxText;


        /// <summary>
        /// Reset to null at the start of each AllFieldsAreValid run and then set to the first view
        /// whose check fails, so later failures add field errors but leave the message alone.
        /// OnSubmit moves focus to it. For the birth-date and state spinners it holds the spinner's
        /// selected view rather than the spinner, except after a rejected full date, when it holds
        /// dayInput.
        /// </summary>
        private Android.Views.View firstError;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // SetContentView must come before the FindViewById calls below; without it they find
            // nothing in this layout.
            SetContentView(Resource.Layout.PersonalInfo);
            SetUpActionBar();

            mainTitle = FindViewById<Android.Widget.TextView>(Resource.Id.mainTitle);
            prefixInput = (Android.Widget.Spinner)FindViewById(Resource.Id.PrefixInput);
            firstNameInput = (TextField)FindViewById(Resource.Id.FirstNameInput);
            lastNameInput = (TextField)FindViewById(Resource.Id.LastNameInput);
            monthInput = (Android.Widget.Spinner)FindViewById(Resource.Id.MonthInput);
            dayInput = (Android.Widget.Spinner)FindViewById(Resource.Id.DayInput);
            yearInput = (Android.Widget.Spinner)FindViewById(Resource.Id.YearInput);
            zipInput = (TextField)FindViewById(Resource.Id.ZipInput);
            countryInput = (Android.Widget.Spinner)FindViewById(Resource.Id.CountryEdit);
            cityInput = (TextField)FindViewById(Resource.Id.CityInput);
            stateLabel = (Android.Widget.TextView)FindViewById(Resource.Id.StateLabel);
            stateInput = (Android.Widget.Spinner)FindViewById(Resource.Id.StateInput);
            addressLine1Input = (TextField)FindViewById(Resource.Id.AddressLine1Input);
            addressLine2Input = (TextField)FindViewById(Resource.Id.AddressLine2Input);
            emailInput = (TextField)FindViewById(Resource.Id.EmailInput);
            emailCheckBox = (Android.Widget.CheckBox)FindViewById(Resource.Id.emailCheckbox);
            phoneInput = (TextField)FindViewById(Resource.Id.PhoneInput);
            phoneCheckbox = (Android.Widget.CheckBox)FindViewById(Resource.Id.phoneCheckbox);
            firstSecurityQuestionInput = (Android.Widget.Spinner)FindViewById(Resource.Id.FirstQuestionSpinner);
            firstSecurityAnswerInput = (TextField)FindViewById(Resource.Id.SecurityQuestionAnswerInput);
            secondSecurityQuestionInput = (Android.Widget.Spinner)FindViewById(Resource.Id.SecondQuestionSpinner);
            secondSecurityAnswerInput = (TextField)FindViewById(Resource.Id.SecondSecurityQuestionAnswerInput);
            pinInput = (TextField)FindViewById(Resource.Id.PinNumberInput);
            reEnterPinInput = (TextField)FindViewById(Resource.Id.ReEnterPinNumberInput);
            message = (Android.Widget.TextView)FindViewById(Resource.Id.Message);

            alcoholCheckbox = (Android.Widget.CheckBox)FindViewById(Resource.Id.alcoholCheckbox);
            tobaccoCheckbox = (Android.Widget.CheckBox)FindViewById(Resource.Id.tobaccoCheckbox);

            FindViewById<Android.Widget.TextView>(Resource.Id.EmailLabel);
            FindViewById<Android.Widget.TextView>(Resource.Id.emailCheckBoxText);
            FindViewById<Android.Widget.TextView>(Resource.Id.PhoneLabel);
            FindViewById<Android.Widget.TextView>(Resource.Id.phoneCheckBoxText);
            FindViewById<Android.Widget.TextView>(Resource.Id.FirstSecurityQuestionLabel);
            FindViewById<Android.Widget.TextView>(Resource.Id.AnswerFirstSecurityQuestionLabel);
            FindViewById<Android.Widget.TextView>(Resource.Id.SecondSecurityQuestionLabel);
            FindViewById<Android.Widget.TextView>(Resource.Id.AnswerSecondSecurityQuestionLabel);
            FindViewById<Android.Widget.TextView>(Resource.Id.PinLabel);
            FindViewById<Android.Widget.TextView>(Resource.Id.ReenterPinLabel);
            FindViewById<Android.Widget.TextView>(Resource.Id.RequiredFieldsText);
            FindViewById<Android.Widget.TextView>(Resource.Id.contact_info_message);
            FindViewById<Android.Widget.TextView>(Resource.Id.contact_info_message_number);
            alcoholCheckboxText = FindViewById<Android.Widget.TextView>(Resource.Id.alcoholCheckBoxText);
            tobaccoCheckboxText = FindViewById<Android.Widget.TextView>(Resource.Id.tobaccoCheckBoxText);

            // The prefix spinner gets no placeholder, so position 0 is already a real honorific
            // title and SubmitInfo reads it as chosen.
            initSpinnerFromValues(prefixInput, Singleton<UserController>.Instance.Honorifics.Select(x => x.Title).ToArray());
            // Month, day and year get placeholders, so position 0 on each means not chosen;
            // BirthdateChanged and CheckBirthday both rely on that. Each of the three re-runs
            // BirthdateChanged on every selection.
            initSpinnerFromResource(monthInput, Resource.Array.global_months, GetText(Resource.String.personal_info_month_placeholder));
            monthInput.ItemSelected += BirthdateChanged;
            initSpinnerFromValues(dayInput, Singleton<UserController>.Instance.DayValues, GetText(Resource.String.personal_info_day_placeholder));
            dayInput.ItemSelected += BirthdateChanged;
            initSpinnerFromValues(yearInput, Singleton<UserController>.Instance.YearValues, GetText(Resource.String.personal_info_year_placeholder));
            yearInput.ItemSelected += BirthdateChanged;
            // The country spinner has no placeholder. InitCountrySpinner runs once before the
            // handler is attached, so the state spinner has a matching list from the start; after
            // that CountrySelected rebuilds it on each selection.
            initSpinnerFromResource(countryInput, Resource.Array.global_countries);
            InitCountrySpinner();
            countryInput.ItemSelected += CountrySelected;

            submitButton = (Android.Widget.Button)FindViewById(Resource.Id.SubmitButton);
            submitButton.Click += delegate{
                OnSubmit();
            };

            // Created before Init so an override can use it there.
            progress = new Progress(this);

            // Init runs after every field above is bound and the spinners are filled, so an
            // override may set selections or visibility on them.
            Init();

            // Tapping the text beside each checkbox toggles the box too.
            FindViewById(Resource.Id.phoneCheckBoxText).Click += delegate
            {
                phoneCheckbox.Toggle();
            };
            FindViewById(Resource.Id.emailCheckBoxText).Click += delegate
            {
                emailCheckBox.Toggle();
            };
        }

        /// <summary>
        /// Shows the alcohol and tobacco opt-ins only for a complete, parseable birth date that
        /// GetAge puts at 21 or more. Every failing case hides both rows and clears their boxes. On
        /// a passing date each row is shown only if its setting flag is true, and a false flag
        /// leaves that row as it already is. For example, a birth date 20 years back hides both
        /// rows. A date 25 years back with only enable_alcohol_opt_in true shows just the alcohol
        /// row.
        /// </summary>
        protected void BirthdateChanged(object sender, EventArgs e){
            //All selections must be made
            if(monthInput.SelectedItemPosition == 0 || dayInput.SelectedItemPosition == 0 || yearInput.SelectedItemPosition == 0)
            {
                DisableAlcoholOptIn();
                DisableTobaccoOptIn();
                return;
            }

            //Create birthdate
            string birthDateString = $"{monthInput.SelectedItem.ToString()} {dayInput.SelectedItem.ToString()}, {yearInput.SelectedItem.ToString()}";
            // Builds a string such as "March 5, 1990" and parses it with the current culture. A
            // combination that is not a real date, such as February 30, counts as incomplete.
            DateTime birthDate;
            if (!DateTime.TryParse(birthDateString, out birthDate))
            {
                DisableAlcoholOptIn();
                DisableTobaccoOptIn();
                return;
            }

            //Under age
            if(birthDate.GetAge() < 21){
                DisableAlcoholOptIn();
                DisableTobaccoOptIn();
                return;
            }

            if(Settings["enable_tobacco_opt_in"].BoolValue)
                EnableTobaccoOptIn();
            if(Settings["enable_alcohol_opt_in"].BoolValue)
                EnableAlcoholOptIn();
        }

        /// <summary>
        /// Runs on each country selection. The state spinner gets a new adapter for that country,
        /// so the on-screen state choice is not carried over; the state held in UserController is
        /// selected again instead.
        /// </summary>
        protected void CountrySelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs args)
        {
            InitCountrySpinner();
            SelectState(Singleton<UserController>.Instance.State);
        }

        protected void InitCountrySpinner()
        {
            // Compares the selected country's text with "Canada"; any other country, or no
            // selection, gets the US list. The Canadian placeholder is the literal "Province",
            // while the US one comes from a string resource.
            if (countryInput.SelectedItem?.ToString() == "Canada")
            {
                stateLabel.Text = GetText(Resource.String.personal_info_province_label);
                initSpinnerFromResource(stateInput, Resource.Array.global_canada_provinces, "Province");
            }
            else
            {
                stateLabel.Text = GetText(Resource.String.personal_info_state_label);
                initSpinnerFromResource(stateInput, Resource.Array.global_us_states, GetText(Resource.String.personal_info_state_placeholder));
            }
        }

        /// <summary>
        /// Maps a stored state value to a spinner position. Under Canada the value must match a
        /// province name exactly. Otherwise a value longer than two characters is taken as a full
        /// state name, and an empty string as no state. A one- or two-character value is an
        /// abbreviation that StateList turns into the full name before the lookup.
        /// </summary>
        protected void SelectState(string state)
        {
            int index = -1;
            if (countryInput.SelectedItem?.ToString() == "Canada")
            {
                index = System.Array.IndexOf(this.Resources.GetStringArray(Resource.Array.global_canada_provinces), state);
            }
            else
            {
                if (state.Length > 2)
                {
                    index = System.Array.IndexOf(this.Resources.GetStringArray(Resource.Array.global_us_states), state);
                }
                else if (state == "")
                {
                    index = -1;
                }
                else
                {
                    // The abbreviation is matched in StateList, and the full name found there is
                    // then searched in the US array resource.
                    var newState = StateList.States().FirstOrDefault(s => s.Abbreviation == state).State;
                    index = System.Array.IndexOf(this.Resources.GetStringArray(Resource.Array.global_us_states), newState);
                }
            }
            // Position 0 holds the placeholder, so array index i becomes position i + 1, and a
            // value not found (-1) falls back to 0. For example, a name at index 4 selects
            // position 5.
            stateInput.SetSelection(index == -1 ? 0 : index + 1);
        }

        /// <summary>
        /// Copies source's current pixel height into target's layout parameters; before source has
        /// been laid out its Height is 0. Assigning LayoutParameters back, rather than only
        /// changing the object, makes Android lay target out again.
        /// </summary>
        protected void SetViewHeightFromOther(Android.Views.View target, Android.Views.View source)
        {
            Android.Views.ViewGroup.LayoutParams layoutParams = target.LayoutParameters;
            layoutParams.Height = source.Height;
            target.LayoutParameters = layoutParams;
        }

        protected abstract void Init();

        /// <summary>
        /// Builds spinner items from a string-array resource. A non-blank placeHolder wraps the
        /// adapter in NothingSelectedSpinnerAdapter, and this class treats position 0 of such a
        /// spinner as nothing chosen, with real items from position 1. A null or blank placeHolder
        /// leaves position 0 as the first real item.
        /// </summary>
        protected void initSpinnerFromResource(Android.Widget.Spinner spinner, int resourceId, string placeHolder = null)
        {
            var adapter = Android.Widget.ArrayAdapter.CreateFromResource(
                this, resourceId, Resource.Layout.SpinnerView);

            adapter.SetDropDownViewResource(Resource.Layout.MultiLineSpinnerItem);

            if(!string.IsNullOrWhiteSpace(placeHolder))
                spinner.Adapter = new NothingSelectedSpinnerAdapter(
                    adapter, Resource.Layout.MultiLineSpinnerItemNotSelected, placeHolder, this);
            else
                spinner.Adapter = adapter;
        }

        /// <summary>
        /// Same as initSpinnerFromResource, but for values already in memory; the adapter shows
        /// each value by its ToString text.
        /// </summary>
        protected void initSpinnerFromValues(Android.Widget.Spinner spinner, object[] values, string placeHolder = null)
        {
            var adapter = new Android.Widget.ArrayAdapter(this, Resource.Layout.SpinnerView, values.ToList());
            adapter.SetDropDownViewResource(Resource.Layout.MultiLineSpinnerItem);

            if (!string.IsNullOrWhiteSpace(placeHolder))
                spinner.Adapter = new NothingSelectedSpinnerAdapter(
                    adapter, Resource.Layout.MultiLineSpinnerItemNotSelected, placeHolder, this);
            else
                spinner.Adapter = adapter;
        }

        /// <summary>
        /// In mock mode validation is skipped entirely, and the subclass continues with whatever is
        /// on screen. Otherwise a failed check moves focus to the first failing view recorded by
        /// AllFieldsAreValid.
        /// </summary>
        protected void OnSubmit()
        {
            if (Singleton<UserController>.Instance.MockModeEnabled)
            {
                OnValidDataSubmitted();
                return;
            }

            if (AllFieldsAreValid())
            {
                OnValidDataSubmitted();
            }
            else
            {
                firstError.RequestFocus();
            }
        }

        /// <summary>
        /// Runs every check in screen order even after one fails, so each bad text field gets its
        /// own Error, while only the first failure sets the message and firstError. For example,
        /// with the first name empty and a 9-digit phone, both fields show errors but the message
        /// names the first name. Returns true only if no check set firstError.
        /// </summary>
        protected virtual bool AllFieldsAreValid()
        {
            var mustNotBeNullOrEmptyValidator = new KickbackValidations.MustNotBeNullOrEmpty();
            firstError = null;

            CheckIsNotEmpty(firstNameInput, GetString(Resource.String.personal_info_first_name));
            CheckIsNotEmpty(lastNameInput, GetString(Resource.String.personal_info_last_name));
            CheckBirthday();
            if (HACK_AddressRequired)
            {
                CheckIsNotEmpty(addressLine1Input, GetString(Resource.String.personal_info_address));
            }
            CheckIsNotEmpty(zipInput, GetString(Resource.String.personal_info_zip));
            if (HACK_CityRequired)
            {
                CheckIsNotEmpty(cityInput, GetString(Resource.String.personal_info_city));
            }
            // The state must be moved off its placeholder. The country has no such check because
            // its spinner has no placeholder.
            CheckIsPlaceHolder(stateInput);
            // An empty email gets the empty-field error first, and CheckEmail then runs on the
            // same text.
            CheckIsNotEmpty(emailInput, GetString(Resource.String.personal_info_email));
            CheckEmail();
            CheckIsNotEmpty(phoneInput, GetString(Resource.String.personal_info_phone_number));
            CheckPhoneNumber();

            // Security answers are checked only while that section is visible, so hiding the
            // section skips these checks.
            if (FindViewById(Resource.Id.SecurityQuestions).Visibility == Android.Views.ViewStates.Visible)
            {
                CheckIsNotEmpty(firstSecurityAnswerInput, GetString(Resource.String.personal_info_answer));
                CheckIsNotEmpty(secondSecurityAnswerInput, GetString(Resource.String.personal_info_answer));

                //they need to differ
                if (firstSecurityQuestionInput.SelectedItemPosition == secondSecurityQuestionInput.SelectedItemPosition && firstError == null)
                {
                    message.Text = GetString(Resource.String.personal_info_security_questions_must_differ);
                    firstError = secondSecurityQuestionInput;
                }
            }

            // PIN checks run only while the PIN section is visible.
            if (FindViewById(Resource.Id.Pins).Visibility == Android.Views.ViewStates.Visible)
            {
                // A PIN must be exactly four digits: "0123" passes, while "123", "12345" and
                // "12a4" fail.
                if (!mustNotBeNullOrEmptyValidator.IsValid(pinInput.Text) ||
                    !new KickbackValidations.RegexValidator("^[0-9]{4}$").IsValid(pinInput.Text))
                {
                    pinInput.Error = GetString(Resource.String.personal_info_enter_valid_pin_error);
                    if (firstError == null)
                    {
                        message.Text = GetString(Resource.String.personal_info_enter_valid_pin_error);
                        firstError = pinInput;
                    }
                }
                else if (string.Compare(pinInput.Text, reEnterPinInput.Text) != 0)
                {
                    reEnterPinInput.Error = GetString(Resource.String.personal_info_enter_pin_mismatch_error);
                    if (firstError == null)
                    {
                        message.Text = GetString(Resource.String.personal_info_enter_pin_mismatch_error);
                        firstError = reEnterPinInput;
                    }
                }
            }

            return firstError == null;
        }

        /// <summary>
        /// Each unselected birth-date spinner gets its error on the view it currently shows, which
        /// must be a TextView for the cast to work. Only when all three are chosen and nothing
        /// earlier failed is the full date passed to BirthdayValidator. If that validator rejects a
        /// date DateTime.TryParse cannot read, the birthday message is shown; if TryParse can read
        /// it, the age message is shown. In both cases focus goes to the day spinner.
        /// </summary>
        private void CheckBirthday()
        {
            bool isValid = true;
            if (monthInput.SelectedItemPosition == 0)
            {
                ((Android.Widget.TextView)monthInput.SelectedView).Error = GetString(Resource.String.personal_info_month_error);
                isValid = false;
                if (firstError == null)
                {
                    firstError = monthInput.SelectedView;
                    message.Text = GetString(Resource.String.personal_info_month_error);
                }
            }
            if (dayInput.SelectedItemPosition == 0)
            {
                ((Android.Widget.TextView)dayInput.SelectedView).Error = GetString(Resource.String.personal_info_day_error);
                isValid = false;
                if (firstError == null)
                {
                    firstError = dayInput.SelectedView;
                    message.Text = GetString(Resource.String.personal_info_day_error);
                    isValid = false;
                }
            }
            if (yearInput.SelectedItemPosition == 0)
            {
                ((Android.Widget.TextView)yearInput.SelectedView).Error = GetString(Resource.String.personal_info_year_error);
                isValid = false;
                if (firstError == null)
                {
                    message.Text = GetString(Resource.String.personal_info_year_error);
                    firstError = yearInput.SelectedView;
                }
            }

            if (isValid && !new KickbackValidations.BirthdayValidator().IsValid(getDateString()) && firstError == null)
            {
                DateTime dateValue;
                if (!DateTime.TryParse(getDateString(), out dateValue))
                {
                    message.Text = GetString(Resource.String.personal_info_birthday_error);
                }
                else
                {
                    message.Text = GetString(Resource.String.personal_info_age_error);
                }
                firstError = dayInput;
            }
        }

        /// <summary>
        /// The text is trimmed before validation, so leading or trailing spaces alone do not make
        /// it fail.
        /// </summary>
        private void CheckEmail()
        {
            if (!new KickbackValidations.EmailValidator().IsValid(emailInput.Text.Trim()))
            {
                emailInput.Error = GetString(Resource.String.personal_info_valid_email_error);
                if (firstError == null)
                {
                    message.Text = GetString(Resource.String.personal_info_valid_email_error);
                    firstError = emailInput;
                }
            }
        }

        /// <summary>
        /// Counts only the digits and requires exactly ten, whatever the punctuation. For example,
        /// "(555) 123-4567" has 10 digits and passes, while "+1 555 123 4567" has 11 and fails. An
        /// empty field has 0 digits, so it fails here as well as in CheckIsNotEmpty.
        /// </summary>
        private void CheckPhoneNumber()
        {
            string phoneNumber = phoneInput.Text;
            string digitsOnly = new String(phoneNumber.Where(c => Char.IsDigit(c)).ToArray());
            if (digitsOnly.Length != 10)
            {
                phoneInput.Error = GetString(Resource.String.personal_info_phone_number_length_error);
                if (firstError == null)
                {
                    message.Text = GetString(Resource.String.personal_info_phone_number_length_error);
                    firstError = phoneInput;
                }
            }
        }

        /// <summary>
        /// Puts the field name into the shared "enter your x" message with FormatWith and shows it
        /// as the field's Error. Only the first failure also puts it in the message view.
        /// </summary>
        private void CheckIsNotEmpty(TextField editText, string fieldName)
        {
            var mustNotBeNullOrEmptyValidator = new KickbackValidations.MustNotBeNullOrEmpty();
            if (!mustNotBeNullOrEmptyValidator.IsValid(editText.Text))
            {
                var msg = GetString(Resource.String.personal_info_plase_enter_your_x_error).FormatWith(fieldName);
                editText.Error = msg;
                if (firstError == null)
                {
                    message.Text = msg;
                    firstError = editText;
                }
            }
        }

        /// <summary>
        /// Called only for the state spinner, so the message is the state error whatever spinner is
        /// passed.
        /// </summary>
        private void CheckIsPlaceHolder(Android.Widget.Spinner spinner)
        {
            if (spinner.SelectedItemPosition == 0)
            {
                ((Android.Widget.TextView)spinner.SelectedView).Error = GetString(Resource.String.personal_info_state_error);

                if (firstError == null)
                {
                    message.Text = this.GetString(Resource.String.personal_info_state_error);
                    firstError = spinner.SelectedView;
                }
            }
        }

        /// <summary>
        /// Joins the three selected items as month/day/year for BirthdayValidator and
        /// DateTime.TryParse. CheckBirthday calls it only after all three are chosen.
        /// BirthdateChanged builds its own "month day, year" form instead.
        /// </summary>
        private string getDateString()
        {
            return $"{monthInput.SelectedItem.ToString()}/{dayInput.SelectedItem.ToString()}/{yearInput.SelectedItem.ToString()}";
        }

        /// <summary>
        /// Copies the fields into the shared UserController instance and then calls SaveData, so
        /// SaveData sees the new values. Security answers and the PIN are copied only when the
        /// matching flag is set. BirthDate is replaced only when the date text parses; otherwise
        /// the earlier value stays.
        /// </summary>
        protected void SubmitInfo(bool sendSecurityQuestions, bool sendPin)
        {
            Singleton<UserController>.Instance.Prefix = prefixInput.SelectedItem.ToString();
            Singleton<UserController>.Instance.FirstName = firstNameInput.Text;
            Singleton<UserController>.Instance.LastName = lastNameInput.Text;
            DateTime dateValue;
            if (DateTime.TryParse(getDateString(), out dateValue))
            {
                Singleton<UserController>.Instance.BirthDate = dateValue;
            }
            Singleton<UserController>.Instance.Address1 = addressLine1Input.Text;
            Singleton<UserController>.Instance.Address2 = addressLine2Input.Text;
            Singleton<UserController>.Instance.Zip = zipInput.Text;
            Singleton<UserController>.Instance.Country = countryInput.SelectedItem.ToString();
            Singleton<UserController>.Instance.City = cityInput.Text;
            // The state is stored as an abbreviation looked up by full name; StateList holds the US
            // states and regions and the Canadian provinces. A placeholder selection makes
            // FirstOrDefault return a default item, and reading Abbreviation from it throws.
            var state = StateList.States().FirstOrDefault(s => s.State == stateInput.SelectedItem.ToString()).Abbreviation;
            Singleton<UserController>.Instance.State = state;
            Singleton<UserController>.Instance.Phone = phoneInput.Text;
            Singleton<UserController>.Instance.OptInMobileMessaging = phoneCheckbox.Checked;
            Singleton<UserController>.Instance.Email = emailInput.Text;
            Singleton<UserController>.Instance.OptInEmailMessaging = emailCheckBox.Checked;

            if (sendSecurityQuestions)
            {
                // Questions are stored by id, found by matching the spinner's text against
                // UserController's question list.
                Singleton<UserController>.Instance.Security1_id = FindQuestion(firstSecurityQuestionInput.SelectedItem.ToString());
                Singleton<UserController>.Instance.Security1_answer = firstSecurityAnswerInput.Text;
                Singleton<UserController>.Instance.Security2_id = FindQuestion(secondSecurityQuestionInput.SelectedItem.ToString());
                Singleton<UserController>.Instance.Security2_answer = secondSecurityAnswerInput.Text;
            }
            if (sendPin)
            {
                Singleton<UserController>.Instance.Pin = pinInput.Text;
            }

            // Set the alcohol and tobacco offers only if their checkboxes are not hidden
            if (alcoholCheckbox.Visibility != Android.Views.ViewStates.Gone)
            {
                Singleton<UserController>.Instance.AlcoholOffers = alcoholCheckbox.Checked;
            }
            if (tobaccoCheckbox.Visibility != Android.Views.ViewStates.Gone)
            {
                Singleton<UserController>.Instance.TobaccoOffers = tobaccoCheckbox.Checked;
            }

            SaveData();
        }
        /// <summary>
        /// Called last by SubmitInfo, after UserController holds the form's values.
        /// </summary>
        protected abstract void SaveData();

        /// <summary>
        /// Enumerable.First throws InvalidOperationException when no question text matches.
        /// </summary>
        private string FindQuestion(string question)
        {
            return Singleton<UserController>.Instance.SecurityQuestions.First(x => x.question == question).id;
        }

        /// <summary>
        /// Called by OnSubmit after a passing validation, or at once in mock mode.
        /// </summary>
        protected abstract void OnValidDataSubmitted();

        /// <summary>
        /// Hiding the row also unchecks the box, so a hidden row cannot keep an earlier opt-in.
        /// </summary>
        private void DisableAlcoholOptIn()
        {
            var linearLayout = FindViewById<Android.Widget.LinearLayout>(Resource.Id.AlcoholLayout);

            // If the linearLayout is not visible, no need to try to hide it again
            if (linearLayout.Visibility == Android.Views.ViewStates.Gone)
            {
                return;
            }

            alcoholCheckbox.Checked = false;
            linearLayout.Visibility = Android.Views.ViewStates.Gone;
        }

        /// <summary>
        /// Showing the row also starts the alcohol box unchecked, while a row that is already
        /// visible keeps its state.
        /// </summary>
        private void EnableAlcoholOptIn()
        {
            var linearLayout = FindViewById<Android.Widget.LinearLayout>(Resource.Id.AlcoholLayout);

            // If the linearLayout is already visible, no need to try to show it again
            if (linearLayout.Visibility == Android.Views.ViewStates.Visible)
            {
                return;
            }

            alcoholCheckbox.Checked = false;
            linearLayout.Visibility = Android.Views.ViewStates.Visible;
        }

        /// <summary>
        /// Works like DisableAlcoholOptIn, for the tobacco row.
        /// </summary>
        private void DisableTobaccoOptIn()
        {
            var linearLayout = FindViewById<Android.Widget.LinearLayout>(Resource.Id.TobaccoLayout);

            // If the linearLayout is not visible, no need to try to hide it again
            if (linearLayout.Visibility == Android.Views.ViewStates.Gone)
            {
                return;
            }

            tobaccoCheckbox.Checked = false;
            linearLayout.Visibility = Android.Views.ViewStates.Gone;
        }

        /// <summary>
        /// The box is not cleared here; after a DisableTobaccoOptIn it is already unchecked.
        /// </summary>
        private void EnableTobaccoOptIn()
        {
            var linearLayout = FindViewById<Android.Widget.LinearLayout>(Resource.Id.TobaccoLayout);

            // If the linearLayout is already visible, no need to try to show it again
            if (linearLayout.Visibility == Android.Views.ViewStates.Visible)
            {
                return;
            }

            linearLayout.Visibility = Android.Views.ViewStates.Visible;
        }
    }
}
