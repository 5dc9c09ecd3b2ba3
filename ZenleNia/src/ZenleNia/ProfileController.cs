using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ZenleNia
{
    /// <summary>
    /// What the app keeps between starts: the last card, its holder's last name, the activation
    /// code and the saved PIN.
    /// </summary>
    public class UserPreferences
    {
        public string CardNumber { get; set; }
        public string LastName { get; set; }
        public string ActivationCode { get; set; }
        public bool CardHasActivationCode { get; set; }
        public string PinNumber { get; set; }
    }

    /// <summary>
    /// The member's balance and transactions, and the preferences kept through the read/write pair
    /// given to SetupPreferences.
    /// </summary>
    public class ProfileController : Controller<ProfileController>, INotifyPropertyChanged
    {
        Func<string> readPreferences;
        Action<string> writePreferences;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler NotLoggedIn;

        public UserPreferences Preferences { get; private set; } = new UserPreferences();
        public float Balance { get; private set; }
        public List<Issue> Issues { get; private set; } = new List<Issue>();

        /// <summary>
        /// Loads the saved preferences; a missing file means empty preferences.
        /// </summary>
        public void SetupPreferences(Func<string> read, Action<string> write)
        {
            readPreferences = read;
            writePreferences = write;
            try
            {
                Preferences = JsonConvert.DeserializeObject<UserPreferences>(readPreferences()) ?? new UserPreferences();
            }
            catch (FileNotFoundException)
            {
                Preferences = new UserPreferences();
            }
        }

        public void UpdatePreferences(string cardNumber, string lastName, string activationCode, bool cardHasActivationCode, string pin = "")
        {
            Preferences = new UserPreferences
            {
                CardNumber = cardNumber,
                LastName = lastName,
                ActivationCode = activationCode,
                CardHasActivationCode = cardHasActivationCode,
                PinNumber = pin
            };
            writePreferences?.Invoke(JsonConvert.SerializeObject(Preferences));
        }

        /// <summary>
        /// Fetches the balance and the transactions of the current card, then raises "BALANCE" and
        /// "ISSUES"; raises NotLoggedIn as well when nobody is logged in. The demo cards make no call.
        /// </summary>
        public async Task GetProfileInfo()
        {
            var user = Singleton<UserController>.Instance;
            if (user.MockModeEnabled)
            {
                Balance = 0;
                Issues = new List<Issue>();
            }
            else
            {
                var balance = await Api.GetBalance(user.CardnumberStripped);
                Balance = balance.Succeeded ? balance.Data.GetBalance() : 0;

                var issues = await Api.GetIssues(user.CardnumberStripped, user.Pin, user.LastName);
                Issues = issues.Succeeded && issues.Data != null ? issues.Data : new List<Issue>();
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("BALANCE"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ISSUES"));

            if (user.UserState == UserStates.NotLoggedIn)
            {
                NotLoggedIn?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
