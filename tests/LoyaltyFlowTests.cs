/*
 * Runs the UserController, ProfileController and LocationController flows in-process through
 * KickbackApi over HTTP, against a new loyalty service for each test. The constructor resets the
 * shared singletons: service address, logged-out state, mock mode off, and honorifics. It then
 * subscribes Record, which appends every ControllerResponse event, so a test reads the latest
 * outcome through Last. Dispose unsubscribes before stopping the service, because the
 * UserController outlives the test instance and would otherwise keep feeding this instance's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LoyaltyServer;
using Xunit;
using ZenleNia;

namespace Tests
{
    /// <summary>
    /// The controllers' flows through the real KickbackApi and SimpleJsonRpc against the loyalty
    /// service stand-in, started with fresh data for each test.
    /// </summary>
    public class LoyaltyFlowTests : IDisposable
    {
        readonly Service server;
        readonly UserController user = Singleton<UserController>.Instance;
        /// <summary>
        /// Events are kept in the order they were raised; Last throws if no event was raised.
        /// </summary>
        readonly List<ControllerResponseEvent> events = new List<ControllerResponseEvent>();

        public LoyaltyFlowTests()
        {
            TestApp.Init();
            string url = KickbackApiTests.FreeUrl();
            server = Service.Start(url);
            Singleton<NetworkManager>.Instance.KickbackApi.RestRpc = new SimpleJsonRpc(null) { uri = new Uri(url) };
            user.TryLogout();
            user.MockModeEnabled = false;
            // Ms. is flagged true and Mr. false; the enrolment tests show Ms. giving Female and
            // Mr. giving Male.
            user.Honorifics = new List<Honorific> { new Honorific(false, "Mr."), new Honorific(true, "Ms.") };
            user.ControllerResponse += Record;
        }

        public void Dispose()
        {
            user.ControllerResponse -= Record;
            server.Dispose();
        }

        void Record(object sender, ControllerResponseEvent e) => events.Add(e);

        ControllerResponseEvent Last => events.Last();

        async Task Login(string card, string pin, string lastName)
        {
            user.Cardnumber = card;
            user.Pin = pin;
            user.LastName = lastName;
            Assert.True(await user.TryLogin());
        }

        /// <summary>
        /// The card number is not filled here, so each caller sets a card, or none for
        /// RegisterAndDispense.
        /// </summary>
        void FillEnrolment(string prefix)
        {
            user.Prefix = prefix;
            user.Pin = "2468";
            user.FirstName = "Ann";
            user.LastName = "Lee";
            user.Security1_id = "1";
            user.Security1_answer = "Rex";
            user.Security2_id = "2";
            user.Security2_answer = "Akron";
            user.OptInEmailMessaging = true;
            user.OptInMobileMessaging = false;
        }

        [Fact]
        public async Task RegisteredCardLogsInAndReadsThePaymentFlags()
        {
            // The card check accepts the number with dashes.
            user.Cardnumber = "7001-2300-0000-0118";
            await user.CheckCardNumber(true);
            Assert.Equal(ControllerUiResponse.CardRegistered, Last.Response);

            await Login(user.Cardnumber, "1234", "Carter");
            Assert.Equal(UserStates.LoggedIn, user.UserState);
            Assert.True(user.PaymentEnabled);
            Assert.True(user.DisplayPayment);
        }

        [Fact]
        public async Task UnregisteredCardWithAnActivationCodeRefusesAWrongCodeAndTakesTheRightOne()
        {
            user.Cardnumber = "7001230000000134";
            await user.CheckCardNumber(true);
            Assert.Equal(ControllerUiResponse.CardNotRegistered, Last.Response);
            // Only after CardNotRegistered is the card asked whether it has an activation code.
            await user.HasActivationCode();
            Assert.Equal(ControllerUiResponse.ActivationCodeExists, Last.Response);

            user.ActivationCode = "000000";
            await user.CheckActivationCode();
            Assert.Equal(ControllerUiResponse.ActivationCodeInvalid, Last.Response);
            user.ActivationCode = "615204";
            await user.CheckActivationCode();
            Assert.Equal(ControllerUiResponse.ActivationCodeValid, Last.Response);
        }

        [Fact]
        public async Task EnrolmentSendsFlag1FromTheOptInsAndGenderFromThePrefix()
        {
            user.Cardnumber = "7001230000000142";
            FillEnrolment("Ms.");
            // Enrolment logs the member in at once, and GetUserAccountInfo then reads back what
            // the service stored.
            Assert.True(await user.TryEnroll());
            Assert.Equal(UserStates.LoggedIn, user.UserState);

            await user.GetUserAccountInfo();
            Assert.Equal(Honorific.Female.ToString(), user.Gender);
            Assert.True(user.OptInEmailMessaging);
            Assert.False(user.OptInMobileMessaging);
        }

        [Fact]
        public async Task RegisterAndDispenseIssuesANewCard()
        {
            // Dr. is not among the honorifics set in the constructor. With it, registration fails
            // and the user stays logged out; with Mr., it succeeds.
            FillEnrolment("Dr.");
            Assert.False(await user.RegisterAndDispense());
            Assert.Equal(ControllerUiResponse.RegisterAndDispenseFailed, Last.Response);
            Assert.Equal(UserStates.NotLoggedIn, user.UserState);

            FillEnrolment("Mr.");
            Assert.True(await user.RegisterAndDispense());
            // The new card number comes back on the user.
            Assert.Equal("7001230000000500", user.Cardnumber);
            Assert.Equal(UserStates.LoggedIn, user.UserState);

            await user.GetUserAccountInfo();
            Assert.Equal(Honorific.Male.ToString(), user.Gender);
        }

        [Fact]
        public async Task AccountInfoIsFetchedThenUpdated()
        {
            await Login("7001230000000126", "4321", "Lopez");
            await user.GetUserAccountInfo();
            Assert.Equal("Maria", user.FirstName);
            Assert.False(user.OptInMobileMessaging);

            user.City = "Kettering";
            user.OptInMobileMessaging = true;
            // The update sends the changed city and opt-in, and a fresh fetch then shows both were
            // stored.
            Assert.True(await user.TryUpdate());
            Assert.Equal(ControllerUiResponse.TryUpdateSucceeded, Last.Response);

            await user.GetUserAccountInfo();
            Assert.Equal("Kettering", user.City);
            Assert.True(user.OptInMobileMessaging && user.OptInEmailMessaging);
        }

        [Fact]
        public async Task ProfileReadsTheBalanceAndTheTransactions()
        {
            await Login("7001230000000118", "1234", "Carter");
            var profile = Singleton<ProfileController>.Instance;
            await profile.GetProfileInfo();

            Assert.Equal(1250, profile.Balance);
            // The first transaction's time and points text come from the service's record as
            // given.
            Assert.Equal(3, profile.Issues.Count);
            Assert.Equal(new DateTime(2025, 3, 12, 8, 15, 0), profile.Issues[0].GetDateTime());
            Assert.Equal("120 points", profile.Issues[0].Points);
        }

        [Fact]
        public async Task LocationsAreTheOnesInsideTheBox()
        {
            var locations = Singleton<LocationController>.Instance;
            // The box runs from -83.1 to -82.9 in longitude and from 39.9 to 40.1 in latitude, and
            // only the three locations inside it come back.
            await locations.SearchBox(-83.1, 40.1, -82.9, 39.9);

            Assert.Equal(new[] { "101", "102", "103" }, locations.Locations.Select(l => l.EntityID));
        }

        [Fact]
        public async Task UnknownCardAndWrongPinGetTheirErrors()
        {
            user.Cardnumber = "7001230000000999";
            await user.CheckCardNumber(true);
            Assert.Equal(ControllerUiResponse.InvalidCard, Last.Response);
            Assert.Equal("Invalid card number", Last.ErrorMessage);

            user.Cardnumber = "7001230000000118";
            user.Pin = "0000";
            Assert.False(await user.TryLogin());
            Assert.Equal(ControllerUiResponse.LoginFailed, Last.Response);
            Assert.Equal("Invalid PIN", Last.ErrorMessage);
            // After a failed login, account info returns null and raises FetchInfoFailed with the
            // service's same message.
            Assert.Null(await user.GetUserAccountInfo());
            Assert.Equal((ControllerUiResponse.FetchInfoFailed, "Invalid PIN"), (Last.Response, Last.ErrorMessage));
        }

        [Fact]
        public async Task DemoCardsMakeNoCall()
        {
            // Any call would now fail and be seen as a failed check or login.
            Singleton<NetworkManager>.Instance.KickbackApi.RestRpc = null;

            // Card 0000000000000002 counts as registered and logs in, and 0000000000000001 counts
            // as not registered, all without the service.
            user.Cardnumber = "0000000000000002";
            await user.CheckCardNumber(true);
            Assert.Equal(ControllerUiResponse.CardRegistered, Last.Response);
            Assert.True(await user.TryLogin());

            // Logging out first means the second check starts from a logged-out user.
            user.TryLogout();
            user.Cardnumber = "0000000000000001";
            await user.CheckCardNumber(true);
            Assert.Equal(ControllerUiResponse.CardNotRegistered, Last.Response);
        }
    }
}
