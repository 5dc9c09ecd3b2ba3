using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using LoyaltyServer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The dashboard jobs on the device as a member would do them, against the loyalty service
    /// stand-in: profile, tabs, your points, card, game status, web screens, offers, payment,
    /// settings, locations, logout and push.
    /// </summary>
    public class DashboardJobsTests
    {
        /// <summary>
        /// Every test starts the service on this port inside a using block, so it is disposed
        /// before the next test; xUnit runs the tests of one class one after another.
        /// </summary>
        const string Url = "http://127.0.0.1:5080";
        /// <summary>
        /// Each login script enters the card number, confirms it with DoneButton, then fills the
        /// PIN and the last name and taps the login button, in that order.
        /// </summary>
        static readonly string[] Carter = { "type CardNumber 7001230000000118", "tap DoneButton", "type PinNumber 1234", "type LastName Carter", "tap ButtonLogin" };
        static readonly string[] Lopez = { "type CardNumber 7001230000000126", "tap DoneButton", "type PinNumber 4321", "type LastName Lopez", "tap ButtonLogin" };
        /// <summary>
        /// Four folders up from the built app folder, with the .. parts resolved, so the absolute
        /// path can be handed over as DEVICE_JSON.
        /// </summary>
        static readonly string StubsDeviceJson = Path.GetFullPath(Path.Combine(DeviceRunner.BuiltFolder, "..", "..", "..", "..", "device.json"));

        static string[] With(string[] login, params string[] commands)
        {
            return login.Concat(commands).ToArray();
        }

        /// <summary>Each text is on the screens, in this order, and nothing crashed.</summary>
        static void Shows(string output, params string[] texts)
        {
            // Each search starts where the previous text was found, not where it ended, so a text
            // repeated right after itself matches the same place; CRASH anywhere in the output
            // fails the test.
            int at = 0;
            Assert.DoesNotContain("CRASH", output);
            foreach (string text in texts)
            {
                at = output.IndexOf(text, at);
                Assert.True(at >= 0, "not shown (in order): " + text + "\n" + output);
            }
        }

        /// <summary>stubs/device.json with one value changed, as a file for DEVICE_JSON.</summary>
        static string DeviceJson(string from, string to)
        {
            // Asserting that the old text is present makes a changed device.json fail here,
            // instead of the Replace silently leaving the value unchanged.
            string text = File.ReadAllText(StubsDeviceJson);
            Assert.Contains(from, text);
            // A fresh temporary folder for each call keeps two changed copies from overwriting
            // each other.
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "device.json");
            File.WriteAllText(file, text.Replace(from, to));
            return file;
        }

        [Fact]
        public void DashboardShowsTheProfileTheTabsAndTheirPagesAndRegistersForPush()
        {
            using (Service.Start(Url))
            {
                var phone = new DeviceRunner();
                string output = phone.Run(With(Carter, "tab Locations", "tab About", "tab Contact", "tab Terms", "tab Profile"));
                // The same phone runs again with a smallest width of 800 dp; at 480 dp and up it
                // no longer counts as a phone, so the tablet page is expected, while 411 gave
                // MainView.
                phone.DeviceJson = DeviceJson("\"smallestWidthDp\": 411", "\"smallestWidthDp\": 800");
                // The second run starts still logged in from the first one, so it opens on the
                // dashboard before Log Out is tapped.
                string tablet = phone.Run("tap Log Out");

                // The card number ending 0118 is expected as the UPC-A code 400000001180: its last
                // check digit is 0 because 13×3 + 1 = 40. The list ends on the Profile tab again
                // because the script ends there.
                Shows(output, "TabLayout #tabs: [Profile] Locations About Contact Terms", "FormsPageView MainView", "Label \"1,250\"",
                    "ZXingBarcodeImageView UPC_A \"400000001180\"", "row 0: \"03/12/2025\" | \"Corner Fuel #101\" | \"120 points\"", "Button \"Log Out\"",
                    "[Locations]", "MapView #map",
                    "[About]", "BannerView #banner_control drew \"About Us\"", "WebView #webview url file:///android_asset/about.html",
                    "[Contact]", "drew \"Contact Us\"", "url file:///android_asset/contact.html",
                    "[Terms]", "drew \"Terms and Conditions\"", "url file:///android_asset/terms.html",
                    "TabLayout #tabs: [Profile]", "FormsPageView MainView");
                // This member is expected to see neither the payment nor the enrolment button; the
                // member in the payment test sees the payment one.
                Assert.DoesNotContain("Set Up Payment", output);
                Assert.DoesNotContain("Enroll Now", output);
                Shows(tablet, "FormsPageView MainView_Tablet", "Label \"1,250\"", "> tap Log Out", "CardEntryActivity");
                // The token from the log line must not be empty, and the same token must later be
                // reported as the push token.
                string token = Regex.Match(output, "FirebaseIdService: Refreshed token: (\\S+)").Groups[1].Value;
                Assert.NotEqual("", token);
                Assert.Contains("Push notifications token: " + token, output);
            }
        }

        [Fact]
        public void YourPointsOpensTheCardGameStatusSettingsAndWebScreensAndLogsOut()
        {
            using (Service.Start(Url))
            {
                var phone = new DeviceRunner();
                // Rotate shows the card's back. After back and reopening, tapping the barcode view
                // itself also shows the back. Each back step leaves one screen, and two in a row
                // return from the games screen to the profile.
                string output = phone.Run(With(Carter, "tap Your Points", "tap YourCardButton", "tap RotateButton", "back", "tap YourCardButton", "tap barcode_view", "back",
                    "tap GameStatusButton", "tap FantasyFootballLink", "back", "tap PokerLink", "back", "back",
                    "tap ClubStatusButton", "back", "tap SettingsButton", "back", "tap LogoutButton"));
                // A new run after logout prints only the current screen: card entry with the card
                // number kept and shown in groups of four, and no dashboard.
                string restart = phone.Run("screen");

                Shows(output, "ProfileActivity", "TextView #TotalPoints \"1,250\"", "SquareView #GameStatusButton \"Game Status\"", "SquareView #SettingsButton \"Settings\"",
                    "SquareView #YourCardButton \"Your Card\"", "Button #LogoutButton \"Log Out\"",
                    "row 0: \"Corner Fuel #101\" | \"120 points\"", "row 2: \"Corner Fuel #201\" | \"1 point\"",
                    "CardActivity", "BarcodeView #barcode_view drew \"image UPC_A 400000001180\" \"400000001180\"",
                    "> tap RotateButton", "BarcodeView #barcode_view drew \"image virt_card_card_back\"",
                    "> tap barcode_view", "BarcodeView #barcode_view drew \"image virt_card_card_back\"",
                    "GamesStatusActivity", "WebView #webview url https://www.example.com/games/football?card=7001230000000118&program=demo",
                    "WebView #webview url https://www.example.com/games/poker?card=7001230000000118&program=demo",
                    "WebView #webview url https://www.example.com/clubs?card=7001230000000118&program=demo",
                    "> tap SettingsButton", "SecurityActivity",
                    "> tap LogoutButton", "CardEntryActivity");
                Shows(restart, "CardEntryActivity", "TextField #CardNumber \"7001-2300-0000-0118\"");
                Assert.DoesNotContain("DashboardActivity", restart);
            }
        }

        [Fact]
        public void SpecialOffersListTheCurrentNearOnesOpenTheirLinksAndMapAndKeepTheRadius()
        {
            using (Service.Start(Url))
            {
                var phone = new DeviceRunner();
                // The default radius is 10 miles. Offer 1 opens its details and Find Locations,
                // offer 0 opens a web page. Then the picker is set to 5 and the list is pulled to
                // refresh.
                string output = phone.Run(With(Carter, "tap Special Offers", "item OfferList 1", "tap Find Locations", "back", "item OfferList 0", "back",
                    "select KickbackPicker 5", "pull OfferList"));
                // The member takes the location permission back in the system settings.
                File.Delete(Path.Combine(phone.Folder, "stub-device", "local", "location-permission"));
                // On the next run the picker is expected to still read 5, with the same two
                // offers.
                string again = phone.Run("tap Special Offers");

                Shows(output, "KickbackPicker \"Distance (miles)\" = \"10\"", "OffersListView #OfferList (3 rows)",
                    "row 0: \"Tobacco Rewards\"", "row 1: \"Double points on coffee\"", "row 2: \"$1 off any car wash\"",
                    "> item OfferList 1", "\"Expires: 12-31-2030\" | \"Find Locations\"",
                    "> tap Find Locations", "ListView (2 rows)", "row 0: \"Corner Fuel #101\"", "row 1: \"Corner Fuel #102\"",
                    "> item OfferList 0", "WebView #webview url https://offers.example/tobacco",
                    "> pull OfferList", "= \"5\"", "OffersListView #OfferList (2 rows)");
                // These two offers are expected to stay out of the list at both radii.
                Assert.DoesNotContain("Winter snack bundle", output);
                Assert.DoesNotContain("washer fluid", output);
                Shows(again, "> tap Special Offers", "KickbackPicker \"Distance (miles)\" = \"5\"", "OffersListView #OfferList (2 rows)", "row 1: \"Double points on coffee\"");
            }
        }

        [Fact]
        public void SpecialOffersSayThereAreNoneFarFromEveryLocation()
        {
            using (Service.Start(Url))
            {
                // Only the device position changes, to a city far from every location, and the
                // other login script is used.
                var phone = new DeviceRunner { DeviceJson = DeviceJson("\"latitude\": 39.9833, \"longitude\": -82.9850", "\"latitude\": 43.6532, \"longitude\": -79.3832") };
                string output = phone.Run(With(Lopez, "tap Special Offers"));

                // An empty list is shown together with its message, not in place of it.
                Shows(output, "> tap Special Offers", "Label \"There are no offers near you right now.\"", "OffersListView #OfferList (0 rows)");
            }
        }

        [Fact]
        public void PaymentEnrolmentShowsThePaymentPageFilledWithTheMembersFields()
        {
            using (Service.Start(Url))
            {
                // The payment page is a FormsPageView of HTML whose form posts to the payment
                // address, with the member's card, name, birth date, address, email and phone as
                // field values.
                string output = new DeviceRunner().Run(With(Lopez, "tap Set Up Payment"));

                Shows(output, "Label \"310\"", "Button \"Set Up Payment\"", "> tap Set Up Payment", "FormsPageView HtmlView",
                    "action=\"https://www.example.com/payment\"", "value=\"7001230000000126\"", "value=\"Maria\"", "value=\"Lopez\"",
                    "value=\"11/03/1975\"", "value=\"88 Brown St\"", "value=\"Apt 2\"", "value=\"Dayton\"", "value=\"OH\"", "value=\"45409\"",
                    "value=\"maria.lopez@mail.example\"", "value=\"9375550126\"");
            }
        }

        [Fact]
        public void SettingsOpenAfterThePinCheckAndKeepAChange()
        {
            using (Service.Start(Url))
            {
                // A wrong PIN shows the error, Forgot PIN opens a web page, and the right PIN
                // opens the settings. After the city is changed and submitted, the settings are
                // opened again to check that the change was kept.
                string output = new DeviceRunner().Run(With(Carter, "tap Settings", "type PinNumber 9999", "tap ButtonLogin", "tap ForgotPin", "back",
                    "type PinNumber 1234", "tap ButtonLogin", "type CityInput Worthington", "tap SubmitButton",
                    "tap Settings", "type PinNumber 1234", "tap ButtonLogin"));

                Shows(output, "SecurityActivity", "EditText #CardNumber \"7001-2300-0000-0118\"", "TextField #LastName \"Carter\"",
                    "> tap ButtonLogin", "TextField #PinNumber \"9999\" error \"That PIN is not valid.\"", "TextView #Error \"Invalid PIN\"",
                    "> tap ForgotPin", "WebView #webview url https://www.example.com/forgot-pin?card=7001230000000118&program=demo",
                    "SettingsActivity", "TextField #AddressLine1Input \"415 Oak Street\"", "TextField #CityInput \"Columbus\"",
                    "Spinner #StateInput \"Ohio\"", "TextField #EmailInput \"john.carter@mail.example\"",
                    "> tap SubmitButton", "DashboardActivity",
                    "SettingsActivity", "TextField #CityInput \"Worthington\"");
            }
        }

        [Fact]
        public void LocationsShowTheOnesInViewSearchAPlaceAndGiveDirections()
        {
            using (Service.Start(Url))
            {
                // A comma for the decimal point must not reach the directions' coordinates.
                string output = new DeviceRunner { Locale = "de_DE.UTF-8" }.Run(With(Carter, "tab Locations", "tap SwitchMapButton", "item LocationList 2",
                    "type LocationInput Dayton, OH", "tap SearchButton", "type LocationInput Atlantis", "key LocationInput search",
                    "tap SwitchMapButton", "tap Directions", "back", "tap SwitchMapButton", "tap LocateMe"));

                // The locale uses a comma for decimals, yet the camera and directions coordinates
                // are expected with points. Choosing list row 2 moves the camera there, a place
                // from the device's geocoder list is found, an unknown one gives a toast, and
                // LocateMe returns to the device position.
                Shows(output, "[Locations]", "MapView #map camera 39.9833,-82.985 zoom 12", "marker \"Corner Fuel #101\"", "marker \"Corner Fuel #103\"",
                    "> tap SwitchMapButton", "TextView #SwitchMapButton \"Map\"", "ListView #LocationList (3 rows)", "row 2: \"Corner Fuel #103\"",
                    "> item LocationList 2", "MapView #map camera 39.9282,-83.0514",
                    "> tap SearchButton", "MapView #map camera 39.7589,-84.1916", "marker \"Corner Fuel #201\"",
                    "> key LocationInput search", "toast \"Atlantis was not found.\"",
                    "> tap Directions", "WebView #webview url https://maps.google.com/maps?daddr=39.7597,-84.1932",
                    "> tap LocateMe", "MapView #map camera 39.9833,-82.985", "marker \"Corner Fuel #101\"");
            }
        }

        [Fact]
        public void WithoutLoginTheProfileOffersEnrolmentAndCancelAndOffersCanBeTheWebPage()
        {
            // The built app is copied so that the edited settings.xml below changes only this
            // test's copy.
            string folder = Directory.CreateTempSubdirectory().FullName;
            foreach (string file in Directory.GetFiles(DeviceRunner.BuiltFolder, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(folder, Path.GetRelativePath(DeviceRunner.BuiltFolder, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // mrt_redirect is set to 1 and mrt_enrollment_redirect to false in the copy.
            string settings = Path.Combine(folder, "Assets", "Settings", "settings.xml");
            File.WriteAllText(settings, File.ReadAllText(settings)
                .Replace("<integer name=\"mrt_redirect\">0<", "<integer name=\"mrt_redirect\">1<")
                .Replace("<bool name=\"mrt_enrollment_redirect\">true<", "<bool name=\"mrt_enrollment_redirect\">false<"));
            using (Service.Start(Url))
            {
                // DeviceJson is set explicitly because DeviceSettings looks upward from the app's
                // folder for stubs/device.json, and the copy in a temporary folder has none above
                // it. Only a card number is entered, with no PIN or last name.
                string output = new DeviceRunner { DeviceFolder = folder, DeviceJson = StubsDeviceJson }.Run(
                    "type CardNumber 7001230000000142", "tap DoneButton", "tap Special Offers", "back", "tap Enroll Now", "back", "tap Cancel");

                // With these settings Special Offers opens a web page instead of the list, Enroll
                // Now opens the enrolment screen, and Cancel returns to card entry.
                Shows(output, "DashboardActivity", "FormsPageView MainView", "Label \"Not a member yet?\"", "Button \"Enroll Now\"", "Button \"Cancel\"",
                    "> tap Special Offers", "WebView #webview url https://www.example.com/offers?card=7001230000000142&program=demo",
                    "> tap Enroll Now", "EnrollActivity", "> tap Cancel", "CardEntryActivity");
                // Without a login the profile offers no Log Out button.
                Assert.DoesNotContain("Button \"Log Out\"", output);
            }
        }
    }
}
