/*
 * Starts the device program with a service on a fixed local port, and checks that it opens on card
 * entry with an empty card field and no crash.
 */
using LoyaltyServer;
using Xunit;

namespace Tests
{
    public class DeviceStartTests
    {
        [Fact]
        public void StartShowsTheCardEntryScreen()
        {
            using (Service.Start("http://127.0.0.1:5080"))
            {
                string screen = new DeviceRunner().Run("screen");

                Assert.DoesNotContain("CRASH", screen);
                Assert.Contains("CardEntryActivity", screen);
                Assert.Contains("TextField #CardNumber \"\" hint \"Enter your card number\"", screen);
            }
        }
    }
}
