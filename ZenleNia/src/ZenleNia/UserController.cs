/*
 * Holds one user's card number, PIN and profile fields, and drives them through the Api: card
 * checks, activation codes, PIN login, enrollment, registration that issues a card, profile update
 * and fetch, and logout. Every outcome is reported through the ControllerResponse event. Login,
 * enrollment and logout also raise StateChanged, through TransitionToState, and only when they
 * succeed. Outgoing profile data is built as NameValue lists, in which Flag1FromOptIns folds the
 * two opt-in booleans into one FLAG1 value and CalculateGender turns the prefix into a gender
 * value; fetched data goes the other way through OptInsFromFlag1. CheckCardNumber must run first,
 * because it sets or clears the mock mode that the later calls obey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ZenleNia.Logging;
using Newtonsoft.Json;
using Plugin.Geolocator;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace ZenleNia
{
    public class UserController : Controller<UserController>
    {
        /// <summary>
        /// Key names used both as NameValue names in outgoing lists and as lookup keys in response
        /// dictionaries; some keys are spelled in lowercase and some in mixed case, and each must
        /// be kept exactly as written.
        /// </summary>
        public const string CARDNUMBER = "cardnumber";
        public const string PIN = "pin";
        public const string LASTNAME = "lastName";
        public const string FIRSTNAME = "firstName";
        public const string BIRTHDATE = "birthDate";
        public const string MOTHERSMAIDEN = "MothersMaiden";
        public const string SECURITY1_ID = "security1_id";
        public const string SECURITY1_ANSWER = "security1_answer";
        public const string DRIVERSLICENSE = "DriversLicense";
        public const string SECURITY2_ID = "security2_id";
        public const string SECURITY2_ANSWER = "security2_answer";
        public const string FLAG1 = "flag1";
        public const string EMAIL = "Email";
        public const string MOBILE = "mobile";
        public const string STATE = "State";
        public const string COUNTRY = "Country";
        public const string ZIP = "Zip";
        public const string GENDER = "gender";
        public const string CITY = "City";
        public const string ADDRESS2 = "Address2";
        public const string ADDRESS1 = "Address1";
        public const string MIDDLENAME = "MiddleName";
        public const string PREFIX = "prefix";
        public const string PHONE = "phone";
        public const string LOCATIONENROLLED = "LocationEnrolled";
        public const string USERNAME = "username";
        public const string PASSWORD = "password";
        public const string ACTIVATIONCODE = "ActivationCode";

        /// <summary>
        /// Keys read from the VerifyPin response data in TryLogin, where the value "1" means true
        /// and any other value means false.
        /// </summary>
        public const string PAYMENT_ENABLED = "payment_enabled";
        public const string DISPLAY_PAYMENT = "display_zipline";
        public const string OPT_IN_RESPONSE = "_optInResponse";

        /// <summary>
        /// Sent as the Field of the OutputFieldUpdated response so listeners know the
        /// SecurityQuestions list has been replaced.
        /// </summary>
        public const string SECURITY_QUESTIONS = "SecurityQuestions";

        /// <summary>
        /// In this class the state changes only in TransitionToState; TryEnroll and
        /// RegisterAndDispense require NotLoggedIn, and TryUpdate requires LoggedIn.
        /// </summary>
        public UserStates UserState;

        /// <summary>
        /// Lookup table for CalculateGender; the constructor does not set it, so it must be
        /// assigned before any enroll, register or update call that carries a prefix.
        /// </summary>
        public List<Honorific> Honorifics { get; set; }
        public string Cardnumber { get; set; }

        /// <summary>
        /// Example: " 1234-5678 " becomes "12345678". The Api calls, the mock-card regexes and the
        /// activation-code checks all use this form; the getter throws if Cardnumber is null, so
        /// the cleared value is String.Empty.
        /// </summary>
        public string CardnumberStripped => Cardnumber.Trim().Replace("-", string.Empty);

        public string Pin { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Security1_id { get; set; }
        public string Security1_answer { get; set; }
        public string Security2_id { get; set; }

        public string Security2_answer { get; set; }
        public string ActivationCode { get; set; }
        public DateTime BirthDate { get; set; }
        public string MothersMaiden { get; set; }
        public string DriversLicense { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
        public string Gender { get; set; }
        public string City { get; set; }
        public string Address2 { get; set; }
        public string Address1 { get; set; }
        public string MiddleName { get; set; }
        public string Prefix { get; set; }
        public string Phone { get; set; }
        public string LocationEnrolled { get; set; }
        public bool OptInEmailMessaging { get; set; }
        public bool OptInMobileMessaging { get; set; }
        public bool AlcoholOffers { get; set; }
        public bool TobaccoOffers { get; set; }
        /// <summary>
        /// Private because its outgoing value is always recomputed from the opt-in entries by
        /// Flag1FromOptIns; it is filled from the fetched account data.
        /// </summary>
        private string Flag1 { get; set; }
        public bool PaymentEnabled { get; set; }
        public bool DisplayPayment { get; set; }

        /// <summary>
        /// Strings "1" through "31", the same for every month.
        /// </summary>
        public string[] DayValues { get; } = Enumerable.Range(1, 31).Select(x => x.ToString()).ToArray();

        /// <summary>
        /// The count is the current year minus 1942, so with current year Y the range is 1930 to
        /// Y-13 and is reversed, newest first. Element 0, year Y-13, seeds GetDefaultBirthDay; the
        /// array is fixed when the controller is built.
        /// </summary>
        public string[] YearValues { get; } = Enumerable.Range(1930, DateTime.Now.Year - 1930 - 12).Reverse()
            .Select(x => x.ToString()).ToArray();

        /// <summary>
        /// Set to null when UpdateSecurityQuestions fails, so readers must handle null as well as
        /// an empty list.
        /// </summary>
        public IEnumerable<Question> SecurityQuestions { get; protected set; }
        public bool HighSecurity { get; set; }

        /// <summary>
        /// Lockout threshold for PerformCardUsageCheck: the count of logged attempts in the
        /// lookback window is compared against this value with &gt;=.
        /// </summary>
        public int MaxCardUsageAttempts { get; set; }  = 30;

        public UserController()
        {
            // Attaching no-op handlers keeps both events non-null, so the plain invocations in
            // OnUserControllerResponse and OnTransitionOk work even when no one else has
            // subscribed.
            ControllerResponse += (sender, e) => { };
            StateChanged += (sender, e) => { };
            SecurityQuestions = new List<Question>();
            ClearAndSetReasonableDefaults();
        }

        public event EventHandler<ControllerResponseEvent> ControllerResponse;
        public event EventHandler<StateChangeEvent> StateChanged;

        /// <summary>
        /// Set by CheckCardNumber on every call. When true, login, PIN, activation-code and info
        /// calls return canned results without reaching the Api.
        /// </summary>
        public bool MockModeEnabled { get; set; } = false;
        public bool MockIsEnrolled { get; set; } = false;
        public bool MockHasIssues { get; set; } = false;

        public string GetDefaultState() => "";

        public string GetDefaultCountry() => "United States";

        /// <summary>
        /// January 1 of the newest year offered in YearValues.
        /// </summary>
        public DateTime GetDefaultBirthDay() => new DateTime(short.Parse(YearValues[0]), 1, 1);

        /// <summary>
        /// Resets every profile field after logout and at construction. It leaves UserState,
        /// Honorifics, SecurityQuestions, the payment flags and the mock flags unchanged.
        /// </summary>
        private void ClearAndSetReasonableDefaults()
        {
            Cardnumber = String.Empty;
            Pin = String.Empty;
            LastName = String.Empty;
            FirstName = String.Empty;
            Security2_answer = String.Empty;
            Security2_id = string.Empty;
            Security1_id = String.Empty;
            Security1_answer = String.Empty;
            MothersMaiden = String.Empty;
            DriversLicense = String.Empty;
            Flag1 = String.Empty;
            Email = String.Empty;
            Mobile = String.Empty;
            Gender = String.Empty;
            City = String.Empty;
            Address2 = String.Empty;
            Address1 = String.Empty;
            MiddleName = String.Empty;
            Prefix = String.Empty;
            Phone = String.Empty;
            LocationEnrolled = String.Empty;
            Zip = String.Empty;
            ActivationCode = String.Empty;
            OptInEmailMessaging = false;
            OptInMobileMessaging = false;
            AlcoholOffers = false;
            TobaccoOffers = false;
            BirthDate = GetDefaultBirthDay();
            State = GetDefaultState();
            Country = GetDefaultCountry();
        }

        /// <summary>
        /// Returns false when the device is locked out. The attempt is logged either way, with
        /// CausedLockout recording the outcome, so blocked attempts also count toward later checks.
        /// </summary>
        public async Task<bool> PerformCardUsageCheck()
        {
            // Usage limit check
            var attempts = await CardUsageAttempt.GetAttempts();
            // The count is taken before the current attempt is saved. With the default of 30, a
            // call that finds 29 earlier attempts passes and saves the 30th; the next call finds
            // 30 and locks out.
            var didCauseLockout = CardUsageAttempt.AttemptsInPast(attempts, 24).Count >= MaxCardUsageAttempts;

            if (didCauseLockout)
            {
                // Only the LockedDevice response is raised here; no response is sent on the
                // allowed path, because the callers go on to report their own result.
                OnUserControllerResponse(new ControllerResponseEvent
                {
                    Response = ControllerUiResponse.LockedDevice,
                    ErrorMessage =
                        $"You've tried to use cards more than {MaxCardUsageAttempts} times today, please try again tomorrow"
                });
            }

            var attemptToLog = new CardUsageAttempt()
            {
                CardNumber = Cardnumber
            };

            var locator = CrossGeolocator.Current;

            // Coordinates are attached only when geolocation is enabled, waiting up to 10 seconds
            // for a fix; otherwise Lat and Lon keep their defaults.
            if (locator.IsGeolocationEnabled)
            {
                var info = await locator.GetPositionAsync(TimeSpan.FromMilliseconds(10000));
                attemptToLog.Lat = info.Latitude;
                attemptToLog.Lon = info.Longitude;
            }

            attemptToLog.CausedLockout = didCauseLockout;

            await attemptToLog.Save();

            return !didCauseLockout;
        }

        /// <summary>
        /// Strips the argument the same way CardnumberStripped does, so it also works on a card
        /// number other than the stored one. Success replaces the list and notifies listeners;
        /// failure only logs.
        /// </summary>
        public async Task<bool> UpdateSecurityQuestions(string cardNumber)
        {
            var response = await Api.SecurityQuestions(cardNumber.Trim().Replace("-", string.Empty));
            if (response.Succeeded)
            {
                SecurityQuestions = response.Data;

                OnUserControllerResponse(new ControllerResponseEvent
                {
                    current = UserState, Response = ControllerUiResponse.OutputFieldUpdated,
                    Field = SECURITY_QUESTIONS
                });

                return true;
            }
            else
            {
                Logger.Error($"Get SecurityQuestions failed :{response.Message}");
                SecurityQuestions = null;
                return false;
            }
        }

        public async Task CheckCardNumber()
        {
            await CheckCardNumber(false);
        }

        /// <summary>
        /// Usage limiting applies only to non-kiosk, non-mock checks; in every other case this
        /// returns true without logging an attempt.
        /// </summary>
        private async Task<bool> CheckCardUsage(bool isKiosk)
        {
            if (!isKiosk && !MockModeEnabled)
            {
                if(!await PerformCardUsageCheck())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Mock cards whose stripped number ends in "0" report an existing code. Other mock cards
        /// report NoActivationCode and carry "123456" in ErrorMessage, which is the code
        /// CheckActivationCode accepts in mock mode.
        /// </summary>
        public async Task HasActivationCode()
        {
            if (MockModeEnabled)
            {
                if (CardnumberStripped.EndsWith("0"))
                {
                    OnUserControllerResponse(new ControllerResponseEvent() { Response = ControllerUiResponse.ActivationCodeExists, ErrorMessage = "OK", Field = UserController.ACTIVATIONCODE});
                }
                else
                {
                    OnUserControllerResponse(new ControllerResponseEvent() { Response = ControllerUiResponse.NoActivationCode, ErrorMessage = "123456", Field = UserController.ACTIVATIONCODE});
                }
                return;
            }

            var response = await Api.HasActivationCode(CardnumberStripped);

            if (response.IsValid)
            {
                this.OnUserControllerResponse(new ControllerResponseEvent() { Response = ControllerUiResponse.ActivationCodeExists, ErrorMessage = "OK", Field = UserController.ACTIVATIONCODE });
            }
            else
            {
                // On the negative result the code value from the Api travels in ErrorMessage;
                // OnUserControllerResponse writes "***" to the log for this Field.
                this.OnUserControllerResponse(new ControllerResponseEvent() { Response = ControllerUiResponse.NoActivationCode, ErrorMessage = response.ActivationCode, Field = UserController.ACTIVATIONCODE });
            }
        }

        /// <summary>
        /// Compares the entered ActivationCode with the Api, or with the fixed mock code after a
        /// one-second delay. Valid and invalid results are both reported with ErrorMessage "OK", so
        /// listeners must branch on Response.
        /// </summary>
        public async Task CheckActivationCode()
        {
            if (MockModeEnabled)
            {
                await Task.Delay(1000);
                if (this.ActivationCode == "123456")
                {
                    this.OnUserControllerResponse(new ControllerResponseEvent() { Response = ControllerUiResponse.ActivationCodeValid, ErrorMessage = "OK", Field = UserController.ACTIVATIONCODE });
                }
                else
                {
                    this.OnUserControllerResponse(new ControllerResponseEvent() { Response = ControllerUiResponse.ActivationCodeInvalid, ErrorMessage = "OK", Field = UserController.ACTIVATIONCODE });
                }

                return;
            }

            var response = await Api.VerifyActivationCode(this.CardnumberStripped, this.ActivationCode);
            if (response.IsValid)
            {
                this.OnUserControllerResponse(new ControllerResponseEvent() { Response = ControllerUiResponse.ActivationCodeValid, ErrorMessage = "OK", Field = UserController.ACTIVATIONCODE });
            }
            else
            {
                this.OnUserControllerResponse(new ControllerResponseEvent() { Response = ControllerUiResponse.ActivationCodeInvalid, ErrorMessage = "OK", Field = UserController.ACTIVATIONCODE });
            }

            System.Console.WriteLine(response.IsValid);
        }

        /// <summary>
        /// Clears the mock flags on every call, so a real card turns mock mode off. MockIsEnrolled
        /// is not cleared and keeps its last mock value.
        /// </summary>
        public async Task CheckCardNumber(bool isKiosk)
        {
            MockModeEnabled = false;
            MockHasIssues = false;
            // Matches one or more zeros followed by a 2 or a 3, with dashes and whitespace
            // removed. Example: "0002" is a registered mock card with no issues, and "000-3" is a
            // registered mock card with MockHasIssues set.
            if (Regex.IsMatch(CardnumberStripped, "^0+(2|3)$"))
            {
                MockModeEnabled = true;
                MockIsEnrolled = true;

                if (CardnumberStripped.EndsWith("3", StringComparison.CurrentCulture))
                {
                    MockHasIssues = true;
                }

                // MockModeEnabled has just been set to true, so CheckCardUsage returns true here
                // without checking; mock cards never record usage attempts.
                if (!await CheckCardUsage(isKiosk))
                    return;

                await Task.Delay(1000);

                OnUserControllerResponse(new ControllerResponseEvent
                    {Response = ControllerUiResponse.CardRegistered, ErrorMessage = "OK", Field = CARDNUMBER});
                return;
            }
            else if (Regex.IsMatch(CardnumberStripped, "^0+(0|1)$"))
            {
                MockModeEnabled = true;

                MockIsEnrolled = false;
                if (CardnumberStripped.EndsWith("1", StringComparison.CurrentCulture))
                {
                    MockHasIssues = true;
                }

                if (!await CheckCardUsage(isKiosk))
                    return;

                await Task.Delay(1000);

                OnUserControllerResponse(new ControllerResponseEvent
                    {Response = ControllerUiResponse.CardNotRegistered, ErrorMessage = "OK", Field = CARDNUMBER});
                return;
            }
            else
            {
                // Real path: usage limit, then ValidateCard, then CheckRegistered. Each later step
                // runs only if the earlier one passed.
                if (!await CheckCardUsage(isKiosk))
                    return;

                var checkValidResponse = await Api.ValidateCard(CardnumberStripped);

                if (!checkValidResponse.Succeeded)
                {
                    // A transport-level failure is reported as Exception, with only the
                    // exception's type name as the message; a failure that the Api itself reports
                    // becomes InvalidCard with its message.
                    if (checkValidResponse.Exception != null)
                    {
                        OnUserControllerResponse(new ControllerResponseEvent
                        {
                            Response = ControllerUiResponse.Exception,
                            ErrorMessage = checkValidResponse.Exception.GetType().Name,
                            Field = CARDNUMBER
                        });
                    }
                    else
                    {
                        OnUserControllerResponse(new ControllerResponseEvent
                        {
                            Response = ControllerUiResponse.InvalidCard, ErrorMessage = checkValidResponse.Message,
                            Field = CARDNUMBER
                        });
                    }

                    return;
                }

                var isRegisteredResponse = await Api.CheckRegistered(CardnumberStripped);

                // AlreadyEnrolled and NotEnrolled map to CardRegistered and CardNotRegistered; any
                // other status code is reported as InvalidCard. In all three cases the message
                // comes from the validation response, not from the registration response.
                switch (isRegisteredResponse.StatusCode)
                {
                    case KickbackStatusCode.AlreadyEnrolled:
                        OnUserControllerResponse(new ControllerResponseEvent
                        {
                            Response = ControllerUiResponse.CardRegistered,
                            ErrorMessage = checkValidResponse.Message, Field = CARDNUMBER
                        });
                        break;
                    case KickbackStatusCode.NotEnrolled:
                        OnUserControllerResponse(new ControllerResponseEvent
                        {
                            Response = ControllerUiResponse.CardNotRegistered,
                            ErrorMessage = checkValidResponse.Message, Field = CARDNUMBER
                        });
                        break;
                    default:
                        OnUserControllerResponse(new ControllerResponseEvent
                        {
                            Response = ControllerUiResponse.InvalidCard,
                            ErrorMessage = checkValidResponse.Message, Field = CARDNUMBER
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// On success the response event is raised before TransitionToState, so response listeners
        /// still see the old state in UserState and in evt.current.
        /// </summary>
        public async Task<bool> TryLogin()
        {
            if (MockModeEnabled)
            {
                await Task.Delay(1000);

                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    current = UserState, attempted = ControllerEvents.TryLogin,
                    Response = ControllerUiResponse.LoginSucceeded
                });
                TransitionToState(UserStates.LoggedIn, ControllerEvents.TryLogin, null);
                return true;
            }
            else
            {
                // Only the first 8 characters of Pin are sent; a 10-character entry is checked as
                // its first 8. The last name is sent with it.
                var response = await Api.VerifyPin(CardnumberStripped, new string(Pin.Take(8).ToArray()), LastName);

                if (response.Succeeded)
                {

                    // The indexer throws if the response data lacks either key, which aborts the
                    // login before any event is raised.
                    PaymentEnabled = response.Data[PAYMENT_ENABLED] == "1";
                    DisplayPayment = response.Data[DISPLAY_PAYMENT] == "1";

                    OnUserControllerResponse(new ControllerResponseEvent()
                    {
                        current = UserState, attempted = ControllerEvents.TryLogin,
                        Response = ControllerUiResponse.LoginSucceeded
                    });

                    TransitionToState(UserStates.LoggedIn, ControllerEvents.TryLogin, null);

                    return true;
                }
                else
                {
                    OnUserControllerResponse(new ControllerResponseEvent(UserState, ControllerEvents.TryLogin,
                        ControllerUiResponse.LoginFailed, PIN) {ErrorMessage = response.Message});
                    return false;
                }
            }
        }

        /// <summary>
        /// Uses the same VerifyPin check as TryLogin but changes no state and reads no payment
        /// flags; in mock mode it always succeeds.
        /// </summary>
        public async Task ValidatePin()
        {
            if (MockModeEnabled)
            {
                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    Response = ControllerUiResponse.ValidatePinSucceeded, ErrorMessage = "OK", Field = PIN
                });
                return;
            }

            var response = await Api.VerifyPin(CardnumberStripped, new string(Pin.Take(8).ToArray()), LastName);

            if (response.Succeeded)
            {
                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    Response = ControllerUiResponse.ValidatePinSucceeded, ErrorMessage = "OK", Field = PIN
                });
            }
            else
            {
                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    Response = ControllerUiResponse.ValidatePinFailed, ErrorMessage = response.Message, Field = PIN
                });
            }
        }

        /// <summary>
        /// Builds the enrollment list from the current properties. BirthDate uses "yyyy-M-d"
        /// without zero padding, so 5 March becomes year-3-5. The FLAG1 entry is only a placeholder
        /// that Flag1FromOptIns replaces. MOBILE appears twice, first with Mobile and then with
        /// Phone.
        /// </summary>
        public async Task<bool> TryEnroll()
        {
            var values = new List<NameValue>
            {
                new NameValue("Prefix", Prefix),
                new NameValue("PIN", Pin),
                new NameValue("FirstName", FirstName), new NameValue("LastName", LastName),
                new NameValue("BirthDate", BirthDate.ToString("yyyy-M-d")), new NameValue(MOTHERSMAIDEN, MothersMaiden),
                new NameValue(SECURITY1_ID, Security1_id), new NameValue(SECURITY1_ANSWER, Security1_answer),
                new NameValue(SECURITY2_ID, Security2_id), new NameValue(SECURITY2_ANSWER, Security2_answer),
                new NameValue(FLAG1, Flag1),
                new NameValue(EMAIL, Email),
                new NameValue(DRIVERSLICENSE, DriversLicense),
                new NameValue(MOBILE, Mobile),
                new NameValue(ADDRESS1, Address1), new NameValue(ADDRESS2, Address2),
                new NameValue(CITY, City),
                new NameValue(STATE, State), new NameValue(ZIP, Zip), new NameValue(COUNTRY, Country),
                new NameValue(GENDER, Gender),
                new NameValue(MIDDLENAME, MiddleName), new NameValue(MOBILE, Phone),
                new NameValue("email_opt_in", OptInEmailMessaging.ToString()),
                new NameValue("mobile_opt_in", OptInMobileMessaging.ToString()),
                new NameValue("alcohol_offers", AlcoholOffers ? 1 : 0),
                new NameValue("tobacco_offers", TobaccoOffers ? 1 : 0),
            };

            return await TryEnroll(values);
        }

        /// <summary>
        /// Same field list as TryEnroll; only the request it feeds differs.
        /// </summary>
        public async Task<bool> RegisterAndDispense()
        {
            var values = new List<NameValue>
            {
                new NameValue("Prefix", Prefix),
                new NameValue("PIN", Pin),
                new NameValue("FirstName", FirstName), new NameValue("LastName", LastName),
                new NameValue("BirthDate", BirthDate.ToString("yyyy-M-d")), new NameValue(MOTHERSMAIDEN, MothersMaiden),
                new NameValue(SECURITY1_ID, Security1_id), new NameValue(SECURITY1_ANSWER, Security1_answer),
                new NameValue(SECURITY2_ID, Security2_id), new NameValue(SECURITY2_ANSWER, Security2_answer),
                new NameValue(FLAG1, Flag1),
                new NameValue(EMAIL, Email),
                new NameValue(DRIVERSLICENSE, DriversLicense),
                new NameValue(MOBILE, Mobile),
                new NameValue(ADDRESS1, Address1), new NameValue(ADDRESS2, Address2),
                new NameValue(CITY, City),
                new NameValue(STATE, State), new NameValue(ZIP, Zip), new NameValue(COUNTRY, Country),
                new NameValue(GENDER, Gender),
                new NameValue(MIDDLENAME, MiddleName), new NameValue(MOBILE, Phone),
                new NameValue("email_opt_in", OptInEmailMessaging.ToString()),
                new NameValue("mobile_opt_in", OptInMobileMessaging.ToString()),
                new NameValue("alcohol_offers", AlcoholOffers ? 1 : 0),
                new NameValue("tobacco_offers", TobaccoOffers ? 1 : 0),
            };

            return await RegisterAndDispense(values);
        }

        /// <summary>
        /// The list must hold "Prefix", "PIN", "LastName" and both security answers. A missing
        /// prefix is reported as EnrollFailed, while a missing PIN, last name or answer throws a
        /// NullReferenceException after a successful Api call.
        /// </summary>
        public async Task<bool> TryEnroll(List<NameValue> nameValues)
        {
            if (UserState != UserStates.NotLoggedIn)
            {
                throw new UserControllerException("User is logged in, cannot enroll",
                    UserControllerException.ExceptionType.InvalidEventForState);
            }

            var theGender = CalculateGender(nameValues);
            if (theGender == null)
            {
                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    current = UserState,
                    attempted = ControllerEvents.TryEnroll,
                    Response = ControllerUiResponse.EnrollFailed,
                    ErrorMessage = "Invalid prefix"
                });
                return false;
            }

            // A shallow copy: entries added or removed here do not reach the caller's list, but
            // the NameValue objects themselves are shared.
            var valuesToSend = new List<NameValue>(nameValues);

            valuesToSend.Add(new NameValue(CARDNUMBER, CardnumberStripped));

            // Must run before the Api call because it replaces FLAG1 and deletes the two opt-in
            // entries from the copy.
            Flag1FromOptIns(valuesToSend);
            valuesToSend.Add(theGender);

            var response = await Api.Register(valuesToSend);

            if (response.Succeeded)
            {
                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    current = UserState,
                    attempted = ControllerEvents.TryEnroll,
                    Response = ControllerUiResponse.EnrollSucceeded
                });

                // The values that were just sent are copied back into the properties, so later
                // GetInfo calls can send the same PIN, last name and answers.
                var PINValue = valuesToSend.Find(n => n.Name.Equals("PIN"));
                var LastNameValue = valuesToSend.Find(n => n.Name.Equals("LastName"));
                var SecurityAnswerOneValue = valuesToSend.Find(n => n.Name.Equals(SECURITY1_ANSWER));
                var SecurityAnswerTwoValue = valuesToSend.Find(n => n.Name.Equals(SECURITY2_ANSWER));

                Pin = PINValue.Value;
                LastName = LastNameValue.Value;
                Security1_answer = SecurityAnswerOneValue.Value;
                Security2_answer = SecurityAnswerTwoValue.Value;

                TransitionToState(UserStates.LoggedIn, ControllerEvents.TryEnroll, null);
                return true;
            }
            else
            {
                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    current = UserState,
                    attempted = ControllerEvents.TryEnroll,
                    Response = ControllerUiResponse.EnrollFailed,
                    ErrorMessage = response.Message
                });
                return false;
            }
        }

        /// <summary>
        /// Like TryEnroll, but it sends no card number, and success requires the Api to return a
        /// non-blank card number, which then becomes Cardnumber. The list must contain an ADDRESS1
        /// entry, or the rename below throws.
        /// </summary>
        public async Task<bool> RegisterAndDispense(List<NameValue> nameValues)
        {
            if (UserState != UserStates.NotLoggedIn)
            {
                throw new UserControllerException("User is logged in, cannot register",
                    UserControllerException.ExceptionType.InvalidEventForState);
            }

            var theGender = CalculateGender(nameValues);
            if (theGender == null)
            {
                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    current = UserState,
                    attempted = ControllerEvents.RegisterAndDispense,
                    Response = ControllerUiResponse.RegisterAndDispenseFailed,
                    ErrorMessage = "Invalid prefix"
                });

                return false;
            }

            var valuesToSend = new List<NameValue>(nameValues);

            // Renames the shared NameValue object itself, so the entry in the caller's list is
            // renamed as well; calling this twice with the same list would find no ADDRESS1 entry
            // on the second call.
            valuesToSend.FirstOrDefault(x => x.Name == ADDRESS1).Name = "address1";

            Flag1FromOptIns(valuesToSend);
            valuesToSend.Add(theGender);

            var response = await Api.RegisterAndDispense(valuesToSend);

            if (response.Succeeded && !string.IsNullOrWhiteSpace(response.CardNumber))
            {
                Cardnumber = response.CardNumber;
                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    current = UserState,
                    attempted = ControllerEvents.RegisterAndDispense,
                    Response = ControllerUiResponse.EnrollSucceeded
                });

                var PINValue = valuesToSend.Find(n => n.Name.Equals("PIN"));
                var LastNameValue = valuesToSend.Find(n => n.Name.Equals("LastName"));
                var SecurityAnswerOneValue = valuesToSend.Find(n => n.Name.Equals(SECURITY1_ANSWER));
                var SecurityAnswerTwoValue = valuesToSend.Find(n => n.Name.Equals(SECURITY2_ANSWER));

                Pin = PINValue.Value;
                LastName = LastNameValue.Value;
                Security1_answer = SecurityAnswerOneValue.Value;
                Security2_answer = SecurityAnswerTwoValue.Value;

                // Stores the newly issued card number and last name in the profile preferences
                // before the state change; the PIN is read back through the singleton instance.
                Singleton<ProfileController>.Instance.UpdatePreferences(Cardnumber, LastName, "", true, Singleton<UserController>.Instance.Pin);

                TransitionToState(UserStates.LoggedIn, ControllerEvents.RegisterAndDispense, null);
                return true;
            }
            else
            {
                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    current = UserState,
                    attempted = ControllerEvents.RegisterAndDispense,
                    Response = ControllerUiResponse.RegisterAndDispenseFailed,
                    ErrorMessage = response.Message
                });
                return false;
            }
        }

        /// <summary>
        /// Encodes mobile as 1 and email as 2. Example: mobile "True" with email "False" gives 1,
        /// which is "text"; both true gives 3, which is "both". An absent entry counts as false,
        /// and bool.Parse throws on any value other than true or false in any letter case. The list
        /// is changed in place.
        /// </summary>
        private void Flag1FromOptIns(List<NameValue> nameValues)
        {
            var mobileNv = nameValues.FromKey("mobile_opt_in");
            var emailNv = nameValues.FromKey("email_opt_in");

            var mobileOptIn = mobileNv != null && bool.Parse(mobileNv.Value);
            var emailOptIn = emailNv != null && bool.Parse(emailNv.Value);

            var val = ((mobileOptIn ? 1 : 0) + (emailOptIn ? 2 : 0));

            string[] values = { "none", "text", "email", "both" };
            var flag1Value = values[val];

            // An existing FLAG1 entry is dropped so that the list ends with only the computed one;
            // the two opt-in entries are then removed, since FLAG1 now carries them.
            var lookedUpValue = nameValues.FromKey(FLAG1);

            if (lookedUpValue != null)
            {
                nameValues.Remove(lookedUpValue);
            }

            nameValues.Add(new NameValue(FLAG1, flag1Value));

            nameValues.Remove(mobileNv);
            nameValues.Remove(emailNv);

        }

        /// <summary>
        /// Reverse of Flag1FromOptIns. It adds the two opt-in keys to the response dictionary so
        /// that the GetBool calls in GetUserAccountInfo can read them. An unknown or blank FLAG1
        /// adds nothing, and Dictionary.Add throws if either key is already present.
        /// </summary>
        private void OptInsFromFlag1(Dictionary<string, string> nameValues)
        {
            string value;
            if (!nameValues.TryGetValue(FLAG1, out value))
                return;
            if (value == null || string.IsNullOrWhiteSpace(value))
                return;

            switch (value)
            {
                case "text":
                    nameValues.Add("mobile_opt_in", "true");
                    nameValues.Add("email_opt_in", "false");
                    break;
                case "email":
                    nameValues.Add("email_opt_in", "true");
                    nameValues.Add("mobile_opt_in", "false");
                    break;
                case "both":
                    nameValues.Add("email_opt_in", "true");
                    nameValues.Add("mobile_opt_in", "true");
                    break;
                case "none":
                    nameValues.Add("email_opt_in", "false");
                    nameValues.Add("mobile_opt_in", "false");
                    break;
            }
        }

        /// <summary>
        /// Looks up the "Prefix" entry's value in Honorifics, ignoring case, and returns a GENDER
        /// entry holding that honorific's ApiValue. It returns null when there is no prefix entry
        /// or no matching title, and callers treat null as an invalid prefix.
        /// </summary>
        private NameValue CalculateGender(List<NameValue> nameValues)
        {
            var prefix = nameValues.FromKey("Prefix");
            if (prefix == null)
            {
                return null;
            }
            var theGender = Honorifics.FirstOrDefault(x => x.Title.Equals(prefix.Value, StringComparison.OrdinalIgnoreCase));
            if (theGender == null)
            {
                return null;
            }
            return new NameValue(GENDER, theGender.ApiValue.ToString());
        }

        /// <summary>
        /// Saves the card number, last name and activation code to preferences with an empty final
        /// argument, clears the profile, then moves to NotLoggedIn. It always returns true.
        /// </summary>
        public bool TryLogout()
        {
            Singleton<ProfileController>.Instance.UpdatePreferences(Cardnumber, LastName, ActivationCode, Singleton<ProfileController>.Instance.Preferences.CardHasActivationCode, "");
            ClearAndSetReasonableDefaults();
            TransitionToState(UserStates.NotLoggedIn, ControllerEvents.Logout, null);
            return true;
        }

        /// <summary>
        /// Unlike the enroll paths, this changes the caller's list directly, without copying it.
        /// Opt-ins are folded first; the GENDER entry is replaced only when the prefix resolves,
        /// and otherwise the list's own GENDER entry is sent unchanged.
        /// </summary>
        public async Task<bool> TryUpdate(List<NameValue> values)
        {
            if (UserState != UserStates.LoggedIn)
            {
                throw new UserControllerException("Use is logged in, cannot enroll",
                    UserControllerException.ExceptionType.InvalidEventForState);
            }

            Flag1FromOptIns(values);
            var theGender = CalculateGender(values);
            if (theGender != null)
            {
                values.Remove(values.FromKey(GENDER));
                values.Add(theGender);
            }
            // The stored Pin is sent whole here, whereas VerifyPin receives only its first 8
            // characters.
            var response = await Api.Update(CardnumberStripped, Pin, values);

            if (response.Succeeded)
            {
                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    current = UserState,
                    Response = ControllerUiResponse.TryUpdateSucceeded
                });
            }
            else
            {
                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    current = UserState,
                    attempted = ControllerEvents.TryUpdate,
                    Response = ControllerUiResponse.TryUpdateFailed,
                    ErrorMessage = response.Message
                });
            }

            return response.Succeeded;
        }

        /// <summary>
        /// Same fields as the enrollment list but with no PIN entry, since the PIN goes to Update
        /// as its own argument.
        /// </summary>
        public async Task<bool> TryUpdate()
        {
            var values = new List<NameValue>
            {
                new NameValue("Prefix", Prefix),
                new NameValue("FirstName", FirstName), new NameValue("LastName", LastName),
                new NameValue("BirthDate", BirthDate.ToString("yyyy-M-d")), new NameValue(MOTHERSMAIDEN, MothersMaiden),
                new NameValue(SECURITY1_ID, Security1_id), new NameValue(SECURITY1_ANSWER, Security1_answer),
                new NameValue(SECURITY2_ID, Security2_id), new NameValue(SECURITY2_ANSWER, Security2_answer),
                new NameValue(FLAG1, Flag1),
                new NameValue(EMAIL, Email),
                new NameValue(DRIVERSLICENSE, DriversLicense),
                new NameValue(MOBILE, Mobile),
                new NameValue(ADDRESS1, Address1), new NameValue(ADDRESS2, Address2),
                new NameValue(CITY, City),
                new NameValue(STATE, State), new NameValue(ZIP, Zip), new NameValue(COUNTRY, Country),
                new NameValue(GENDER, Gender),
                new NameValue(MIDDLENAME, MiddleName), new NameValue(MOBILE, Phone),
                new NameValue("email_opt_in", OptInEmailMessaging.ToString()),
                new NameValue("mobile_opt_in", OptInMobileMessaging.ToString()),
                new NameValue("alcohol_offers", AlcoholOffers ? 1 : 0),
                new NameValue("tobacco_offers", TobaccoOffers ? 1 : 0),
            };

            return await TryUpdate(values);
        }

        /// <summary>
        /// Returns true whatever the fetch result; listeners learn about a failure only through the
        /// FetchInfoFailed event.
        /// </summary>
        public async Task<bool> AccountInfoToProperties()
        {
            await GetUserAccountInfo();

            return true;
        }



        /// <summary>
        /// Returns the raw data dictionary, including the opt-in keys added by OptInsFromFlag1; it
        /// returns null on failure and an empty dictionary in mock mode, where no properties are
        /// changed.
        /// </summary>
        public async Task<Dictionary<string, string>> GetUserAccountInfo()
        {

            // The mock check reads the singleton instance's flag, not this instance's.
            if (Singleton<UserController>.Instance.MockModeEnabled)
            {
                OnUserControllerResponse(new ControllerResponseEvent()
                {
                    current = this.UserState,
                    Response = ControllerUiResponse.FetchInfoSucceeded
                });

                return new Dictionary<string, string>();
            }
            else
            {
                // Needs the PIN, last name and both security answers stored from login or
                // enrollment.
                var response = await Api.GetInfo(CardnumberStripped, Pin, LastName, Security1_answer,
                    Security2_answer);
                if (!response.Succeeded)
                {
                    OnUserControllerResponse(new ControllerResponseEvent()
                    {
                        current = this.UserState,
                        Response = ControllerUiResponse.FetchInfoFailed,
                        ErrorMessage = response.Message
                    });

                    return null;
                }
                var dict = response.Data;


                // Must come before the GetBool calls, because email_opt_in and mobile_opt_in exist
                // only once they have been derived from FLAG1.
                OptInsFromFlag1(dict);

                BirthDate = ResponseHelper.DateOrDefault(dict, "BirthDate");
                Prefix = dict.GetString("Prefix");
                FirstName = dict.GetString("FirstName");
                LastName = dict.GetString("LastName");
                MothersMaiden = dict.GetString(MOTHERSMAIDEN);
                Security1_id = dict.GetString(SECURITY1_ID);
                Security1_answer = dict.GetString(SECURITY1_ANSWER);
                Security2_id = dict.GetString(SECURITY2_ID);
                Security2_answer = dict.GetString(SECURITY2_ANSWER);
                Flag1 = dict.GetString(FLAG1);
                Email = dict.GetString(EMAIL);
                DriversLicense = dict.GetString(DRIVERSLICENSE);
                Mobile = dict.GetString(MOBILE);
                Address1 = dict.GetString(ADDRESS1);
                Address2 = dict.GetString(ADDRESS2);
                City = dict.GetString(CITY);
                State = dict.GetString(STATE);
                Zip = dict.GetString(ZIP);
                Country = dict.GetString(COUNTRY);
                Gender = dict.GetString(GENDER);
                MiddleName = dict.GetString(MIDDLENAME);
                // Phone is filled from the MOBILE key, the same key used for Mobile, so both
                // properties receive the same value.
                Phone = dict.GetString(MOBILE);
                OptInEmailMessaging = dict.GetBool("email_opt_in", false);
                OptInMobileMessaging = dict.GetBool("mobile_opt_in", false);

                this.OnUserControllerResponse(new ControllerResponseEvent()
                {
                    current = this.UserState,
                    Response = ControllerUiResponse.FetchInfoSucceeded
                });

                return dict;
            }
        }

        /// <summary>
        /// Updates UserState before raising StateChanged, so handlers already see the new state.
        /// The event's data is always null.
        /// </summary>
        void TransitionToState(UserStates newState, ControllerEvents ev, object data)
        {
            var oldUserState = UserState;
            UserState = newState;
            Logger.Debug("UserController changing from {0} to {1} because of {2}", oldUserState, UserState, ev);
            OnTransitionOk(oldUserState, UserState, ev, null);
        }


        /// <summary>
        /// Listener exceptions are caught and logged so that a failing handler cannot abort the
        /// calling flow. Once one handler throws, the handlers after it in the invocation list are
        /// not called for that event.
        /// </summary>
        void OnUserControllerResponse(ControllerResponseEvent evt)
        {
            // When Field is ACTIVATIONCODE, the message written to the log is "***" instead of its
            // real value.
            var loggedMessage = evt.Field == ACTIVATIONCODE ? "***" : evt.ErrorMessage;
            Logger.Debug("OnUserResponse state {0} event {1} response {2}: {3}", evt.current, evt.attempted, evt.Response,
                loggedMessage);
            try
            {
                ControllerResponse(this, evt);
            }
            catch (Exception e)
            {
                Logger.Debug(e.ToString());
            }
        }

        void OnTransitionOk(UserStates oldState, UserStates newState, ControllerEvents ev, object data)
        {
            OnTransitionOk(new StateChangeEvent()
            {
                oldState = oldState,
                newState = newState,
                userEvent = ev,
                data = data
            });
        }

        /// <summary>
        /// Uses the same catch-and-log handling as OnUserControllerResponse, so a state change is
        /// never undone by a listener that throws.
        /// </summary>
        void OnTransitionOk(StateChangeEvent evt)
        {
            try
            {
                StateChanged(this, evt);
            }
            catch (Exception e)
            {
                Logger.Debug(e.ToString());
            }
        }
    }
}
