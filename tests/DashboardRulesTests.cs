/*
 * Checks dashboard-facing rules in-process: which offers are listed and in what order, when the
 * payment button shows, and what logout leaves saved. UserController and NetworkManager are
 * singletons, so their state carries over between tests. For that reason the constructor starts a
 * new loyalty service on a free local port, points the shared KickbackApi at it, and logs out with
 * mock mode off. Dispose stops that service after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LoyaltyServer;
using Stubs;
using Xunit;
using ZenleNia;

namespace Tests
{
    /// <summary>
    /// The rules the dashboard screens rest on, against the loyalty service stand-in.
    /// </summary>
    public class DashboardRulesTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own service and
        /// port.
        /// </summary>
        readonly Service server;
        readonly UserController user = Singleton<UserController>.Instance;

        public DashboardRulesTests()
        {
            TestApp.Init();
            TestApp.InitForms();
            string url = KickbackApiTests.FreeUrl();
            server = Service.Start(url);
            // This is reassigned on each construction so that calls reach this test's port and not
            // an earlier test's stopped service.
            Singleton<NetworkManager>.Instance.KickbackApi.RestRpc = new SimpleJsonRpc(null) { uri = new Uri(url) };
            // This clears any login an earlier test left on the shared UserController.
            user.TryLogout();
            user.MockModeEnabled = false;
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// If TryLogin returns false, the test stops here.
        /// </summary>
        async Task Login(string card, string pin, string lastName)
        {
            user.Cardnumber = card;
            user.Pin = pin;
            user.LastName = lastName;
            Assert.True(await user.TryLogin());
        }

        [Fact]
        public async Task OffersKeepTheEnabledCurrentOnesInTheRadiusNearestFirstBehindTheTobaccoLink()
        {
            // A new temp folder for each run keeps anything saved by an earlier run from shaping
            // the offers.
            DeviceSettings.LocalStorage = Directory.CreateTempSubdirectory().FullName;
            DeviceSettings.LocationPermissionGranted = true;
            (DeviceSettings.Latitude, DeviceSettings.Longitude) = (39.9833, -82.9850);
            user.Cardnumber = "7001230000000118";
            var offers = new OffersViewModel();

            await offers.UpdateOffers(showProgressHud: false);

            // The tobacco offer comes first, and the others follow nearest first, so the car wash
            // is the farther of the two.
            Assert.Equal(new[] { "Tobacco rewards", "Double points on coffee", "$1 off any car wash" }, offers.Offers.Select(o => o.Description));
            Assert.True(offers.Offers[0].IsTobacco);
            Assert.True(offers.Offers[1].ShortestDistance < offers.Offers[2].ShortestDistance);

            // With a radius of 5 the car-wash offer drops out, and a new view model also reports
            // 5.
            offers.SelectedRadius = 5;
            await offers.UpdateOffers(showProgressHud: false);

            Assert.Equal(new[] { "Tobacco rewards", "Double points on coffee" }, offers.Offers.Select(o => o.Description));
            Assert.Equal(5, new OffersViewModel().SelectedRadius);
        }

        [Fact]
        public async Task PaymentButtonShowsOnlyToALoggedInMemberAllowedToSeeItWhoHasNotEnabledIt()
        {
            var main = new MainViewModel();
            // The button is hidden until someone logs in.
            Assert.False(main.ShowPaymentButton);

            await Login("7001230000000126", "4321", "Lopez");
            Assert.True(main.ShowPaymentButton);

            // The button shows only while PaymentEnabled is false and DisplayPayment is true;
            // turning either one the other way hides it.
            user.PaymentEnabled = true;
            Assert.False(main.ShowPaymentButton);
            user.PaymentEnabled = false;
            user.DisplayPayment = false;
            Assert.False(main.ShowPaymentButton);
        }

        [Fact]
        public async Task LogoutLeavesTheCardSavedWithoutThePinAndNobodyLoggedIn()
        {
            string saved = null;
            var profile = Singleton<ProfileController>.Instance;
            // Preferences are read from and written to this string, and a read before any write
            // throws FileNotFoundException, as a missing file would.
            profile.SetupPreferences(() => saved ?? throw new FileNotFoundException(), text => saved = text);
            await Login("7001230000000118", "1234", "Carter");
            profile.UpdatePreferences(user.Cardnumber, "Carter", "", true, "1234");
            StateChangeEvent change = null;
            // Only the last state change is kept, so the assertion sees the logout transition.
            user.StateChanged += (sender, e) => change = e;

            Assert.True(user.TryLogout());

            Assert.Equal((UserStates.LoggedIn, UserStates.NotLoggedIn, ControllerEvents.Logout), (change.oldState, change.newState, change.userEvent));
            Assert.Equal(("7001230000000118", "Carter", ""), (profile.Preferences.CardNumber, profile.Preferences.LastName, profile.Preferences.PinNumber));
            Assert.Equal("", user.Pin);
            // The saved JSON keeps the PinNumber key but with an empty value.
            Assert.Contains("\"PinNumber\":\"\"", saved);
        }
    }
}
