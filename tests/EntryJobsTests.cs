/*
 * Drives the device program through its entry screens by typed commands, then checks the printed
 * screens and dialogs in order. It covers card entry and its daily limit, demo cards, an
 * unreachable service, forgot card, activation code, login across a restart, forgot PIN, and
 * enrolment with and without a card. Most tests keep the loyalty service running on one fixed port
 * for their duration, while the demo-card and network-error tests run without it. Each Run is a
 * new process, so anything the app carries from one run to the next lives only in the runner's
 * temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LoyaltyServer;
using Newtonsoft.Json;
using Xunit;
using ZenleNia;

namespace Tests
{
    /// <summary>
    /// The entry jobs on the device as a person would do them, against the loyalty service
    /// stand-in: card entry, forgot card, activation code, login, forgot PIN and enrolment.
    /// </summary>
    public class EntryJobsTests
    {
        /// <summary>
        /// Every test in this class that starts the service uses this address, and the device runs
        /// are given no address of their own.
        /// </summary>
        const string Url = "http://127.0.0.1:5080";

        /// <summary>Each line is on the screens, in this order.</summary>
        static void Shows(string output, params string[] lines)
        {
            // Each line is searched for from where the previous line was found, so lines A then B
            // pass on output "A…B" but fail on "B…A".
            int at = 0;
            // Every check first requires that CRASH was printed nowhere in the output.
            Assert.DoesNotContain("CRASH", output);
            foreach (string line in lines)
            {
                at = output.IndexOf(line, at);
                // On failure the whole output goes into the message, so the mismatch can be seen.
                Assert.True(at >= 0, "not shown (in order): " + line + "\n" + output);
            }
        }

        /// <summary>The screen after the last command (the one before quit).</summary>
        static string Last(string output)
        {
            // The output is split on the prompt. The last piece is what follows the closing quit,
            // so Length-2 is the screen after the last real command: for commands a and b, the
            // pieces are [start, a, b, quit], and index 2 is b's screen.
            string[] screens = output.Split("\n> ");
            return screens[screens.Length - 2];
        }

        /// <summary>The enrolment form filled in, then Enroll tapped.</summary>
        static string[] Form(string year, string email, string phone, string secondQuestion, string pin)
        {
            // The re-entered PIN is always 2468, so the two PINs match only when pin is "2468".
            // Every field is filled in screen order before SubmitButton is tapped.
            return new[]
            {
                "select PrefixInput Ms", "type FirstNameInput Anna", "type LastNameInput Meyer",
                "select MonthInput March", "select DayInput 5", "select YearInput " + year,
                "type AddressLine1Input 12 Elm St", "type CityInput Columbus", "select StateInput Ohio", "type ZipInput 43215",
                "type EmailInput " + email, "type PhoneInput " + phone,
                "type SecurityQuestionAnswerInput rex", "select SecondQuestionSpinner " + secondQuestion, "type SecondSecurityQuestionAnswerInput blue",
                "type PinNumberInput " + pin, "type ReEnterPinNumberInput 2468", "tap SubmitButton",
            };
        }

        [Fact]
        public void CardEntryChecksTheNumberAndOpensLogin()
        {
            using (Service.Start(Url))
            {
                // The steps are: an empty field, 5 digits, an unknown 16-digit number, 23 digits
                // that the field cuts to 19 and groups in fours with dashes
                // (7001-2300-0000-0118-999), and then the registered number.
                string output = new DeviceRunner().Run(
                    "tap DoneButton",
                    "type CardNumber 12345", "tap DoneButton",
                    "type CardNumber 7001230000000999", "tap DoneButton",
                    "type CardNumber 70012300000001189999999",
                    "type CardNumber 7001230000000118", "tap DoneButton");

                Shows(output,
                    "TextView #Message \"Please enter your card number.\"",
                    "TextField #CardNumber \"1234-5\"", "TextView #Message \"Card numbers are 16 or 19 digits long.\"",
                    "TextView #Message \"Invalid card number\"",
                    "TextField #CardNumber \"7001-2300-0000-0118-999\"");
                // The login screen receives the card number in its dashed form.
                Assert.Contains("LoginActivity", Last(output));
                Assert.Contains("EditText #CardNumber \"7001-2300-0000-0118\"", Last(output));
            }
        }

        [Fact]
        public void CardChecksAreCountedAndStopAfterThirtyADay()
        {
            using (Service.Start(Url))
            {
                var phone = new DeviceRunner();
                // This is where the app keeps its card-use log in the runner's folder, so writing
                // it before Run sets the history the app starts with.
                string attempts = Path.Combine(phone.Folder, "stub-device", "local", "cardUsage", "attempts.json");
                Directory.CreateDirectory(Path.GetDirectoryName(attempts));
                // The JSON here is cut off partway. The check still reaches login, and afterwards
                // the file holds exactly one attempt, so an unreadable log gives way to a new one.
                File.WriteAllText(attempts, "[{\"CardNumber\":\"7001");
                string output = phone.Run("type CardNumber 7001230000000118", "tap DoneButton");

                Assert.Contains("LoginActivity", Last(output));
                Assert.Single(JsonConvert.DeserializeObject<List<CardUsageAttempt>>(File.ReadAllText(attempts)));

                // Thirty attempts from an hour ago count toward today, so the next check is
                // refused and the screen stays on card entry with the limit message.
                File.WriteAllText(attempts, JsonConvert.SerializeObject(Enumerable.Repeat(new CardUsageAttempt { Date = DateTime.Now.AddHours(-1) }, 30)));
                output = phone.Run("type CardNumber 7001230000000118", "tap DoneButton");

                Assert.Contains("CardEntryActivity", Last(output));
                Assert.Contains("TextView #Message \"You've tried to use cards more than 30 times today, please try again tomorrow\"", Last(output));
            }
        }

        [Fact]
        public void DemoCardsWorkWithoutTheService()
        {
            // No service is started. Card 0000000000000001 opens enrolment and 0000000000000002
            // opens login, which then reaches the dashboard with PIN 1111 and last name Demo.
            string output = new DeviceRunner().Run(
                "type CardNumber 0000000000000001", "tap DoneButton", "screen", "dialog OK", "back",
                "type CardNumber 0000000000000002", "tap DoneButton", "screen",
                "type PinNumber 1111", "type LastName Demo", "tap ButtonLogin", "screen");

            Shows(output, "EnrollActivity", "> back", "LoginActivity");
            Assert.Contains("DashboardActivity", Last(output));
        }

        [Fact]
        public void UnreachableServiceShowsTheNetworkErrorAlert()
        {
            // No service is running, so the card check cannot connect and the network alert
            // appears until OK dismisses it.
            string output = new DeviceRunner().Run(
                "type CardNumber 7001230000000159", "tap DoneButton", "screen", "dialog OK");

            Shows(output, "> screen", "dialog \"Network error\"",
                "The service could not be reached. Please check your connection and try again.", "buttons: [OK]");
            // After OK, the alert is gone from the last screen.
            Assert.DoesNotContain("Network error", Last(output));
        }

        [Fact]
        public void ForgotCardFillsTheNumberFromThePhone()
        {
            using (Service.Start(Url))
            {
                // The first OK submits an unknown phone number and the second dismisses "Card not
                // found". The next lookup finds a card and fills the card field.
                string output = new DeviceRunner().Run(
                    "tap ForgotCard", "type PhoneNumber (555) 000-0000", "dialog OK",
                    "dialog OK",
                    "tap ForgotCard", "type PhoneNumber (614) 555-0118", "dialog OK");

                Shows(output, "dialog \"Card not found\"\n  No card is registered to this phone number");
                Assert.Contains("TextField #CardNumber \"7001-2300-0000-0118\"", Last(output));
                // No dialog is left open once the card field has been filled.
                Assert.DoesNotContain("\ndialog", Last(output));
            }
        }

        [Fact]
        public void ActivationCodeIsCheckedBeforeEnrolment()
        {
            using (Service.Start(Url))
            {
                // This card leads to the activation-code screen. The steps are: an empty code,
                // four digits, a wrong six-digit code, an entry with dashes and a letter, and the
                // right code.
                string output = new DeviceRunner().Run(
                    "type CardNumber 7001230000000134", "tap DoneButton",
                    "tap DoneButton",
                    "type ActivationCode 1234", "tap DoneButton",
                    "type ActivationCode 111111", "tap DoneButton",
                    "type ActivationCode 61-52-04x99",
                    "type ActivationCode 615204", "tap DoneButton");

                // The entry "61-52-04x99" shows as "615204": the field keeps only digits and at
                // most six of them.
                Shows(output, "ActivationCodeActivity",
                    "TextView #ErrorMessage \"Please enter your activation code.\"",
                    "TextView #ErrorMessage \"The activation code is 6 characters long.\"",
                    "TextView #ErrorMessage \"That activation code is not valid.\"",
                    "> type ActivationCode 61-52-04x99", "TextField #ActivationCode \"615204\"", "> type ActivationCode 615204");
                // Only the accepted code moves on to enrolment.
                Assert.Contains("EnrollActivity", Last(output));
            }
        }

        [Fact]
        public void LoginChecksThePinAndIsSavedForTheNextStart()
        {
            using (Service.Start(Url))
            {
                // Both runs share one runner, so the second start sees what the first one saved in
                // the shared folder.
                var phone = new DeviceRunner();
                // The steps are: no PIN, a two-digit PIN, a PIN without a last name, a wrong PIN
                // that the service rejects, and the right PIN.
                string output = phone.Run(
                    "type CardNumber 7001230000000118", "tap DoneButton",
                    "tap ButtonLogin",
                    "type PinNumber 12", "tap ButtonLogin",
                    "type PinNumber 1234", "tap ButtonLogin",
                    "type PinNumber 9999", "type LastName Carter", "tap ButtonLogin",
                    "type PinNumber 1234", "tap ButtonLogin");

                // The app's own errors begin with "* ", while the service's "Invalid PIN" does
                // not.
                Shows(output,
                    "TextView #Error \"* Please enter your PIN.\"",
                    "TextView #Error \"* That PIN is not valid.\"",
                    "TextView #Error \"* Please enter your last name.\"",
                    "TextView #Error \"Invalid PIN\"");
                Assert.Contains("DashboardActivity", Last(output));

                // The second start goes straight to the dashboard and shows the 1,250 balance, so
                // the login outlived the first process.
                string restart = phone.Run("screen");

                Shows(restart, "DashboardActivity", "> screen");
                Assert.Contains("Label \"1,250\"", Last(restart));
            }
        }

        [Fact]
        public void ForgotPinShowsTheServicesAnswer()
        {
            using (Service.Start(Url))
            {
                // A registered card gets the success dialog; demo card 0000000000000002 gets the
                // failure dialog carrying "Invalid card number".
                string output = new DeviceRunner().Run(
                    "type CardNumber 7001230000000118", "tap DoneButton", "tap ForgotPin", "dialog Okay", "back",
                    "type CardNumber 0000000000000002", "tap DoneButton", "screen", "tap ForgotPin");

                Shows(output, "dialog \"Reset password link sent.\"\n  A link to reset your PIN has been sent to you.");
                Assert.Contains("dialog \"Unable to send reset password link.\"\n  Invalid card number", Last(output));
            }
        }

        [Fact]
        public void EnrolmentChecksEachFieldAndThePhone()
        {
            using (Service.Start(Url))
            {
                // An empty submit comes first, so each required field shows its own error.
                // February 30 is picked and then replaced by Form's March 5. Form then uses a
                // birth year 13 years back, an email without a domain suffix, a nine-digit phone,
                // the same second question as the first, and a PIN with a letter. Each later step
                // corrects one problem and submits again, so the form-level messages appear one at
                // a time.
                string output = new DeviceRunner().Run(new[] { "type CardNumber 7001230000000142", "tap DoneButton", "tap SubmitButton",
                        "select MonthInput February", "select DayInput 30", "select YearInput 1985" }
                    .Concat(Form((DateTime.Now.Year - 13).ToString(), "anna@mail", "614555014", "What was the name of your first pet?", "12a4"))
                    .Concat(new[]
                    {
                        "select YearInput 1985", "tap SubmitButton",
                        "type EmailInput anna@mail.example", "tap SubmitButton",
                        "type PhoneInput 614-555-0118", "tap SubmitButton",
                        "select SecondQuestionSpinner In what city were you born?", "tap SubmitButton",
                        "type PinNumberInput 2468", "type ReEnterPinNumberInput 2469", "tap SubmitButton",
                        "type ReEnterPinNumberInput 2468", "tap SubmitButton",
                    }).ToArray());

                Shows(output, "EnrollActivity",
                    "TextField #FirstNameInput \"\" error \"Please fill in this required field.\"",
                    "Spinner #MonthInput \"Month\" (position 0 of 13) error \"Please choose the month you were born.\"",
                    "Spinner #StateInput \"State\" (position 0 of 52) error \"Please choose your state or province.\"",
                    "Spinner #FirstQuestionSpinner \"What was the name of your first pet?\" (position 0 of 4)",
                    "TextField #PinNumberInput \"\" error \"Please enter a 4-digit PIN.\"",
                    "TextView #Message \"You must be 18 or older to enroll.\"",
                    "TextView #Message \"Please enter a valid email address.\"",
                    "TextView #Message \"Please enter a 10-digit phone number.\"",
                    "TextView #Message \"Please choose two different security questions.\"",
                    "TextView #Message \"Please enter a 4-digit PIN.\"",
                    "TextView #Message \"The two PINs do not match.\"");
                // Once every field is valid, the submit reaches the service, which reports the
                // phone as already used by another member.
                Assert.Contains("dialog \"Phone number in use\"\n  This phone number is already used by another member.", Last(output));
            }
        }

        [Fact]
        public void EnrolmentWithACardEnrolsOnAgree()
        {
            using (Service.Start(Url))
            {
                // After the form, the terms web view offers Cancel and I Agree. Agreeing enrols
                // the card and returns to card entry, where Done with the kept number opens login
                // and the new PIN reaches the dashboard.
                string output = new DeviceRunner().Run(new[] { "type CardNumber 7001230000000142", "tap DoneButton" }
                    .Concat(Form("1985", "anna@mail.example", "(614) 555-0142", "In what city were you born?", "2468"))
                    .Concat(new[] { "dialog I Agree", "tap DoneButton", "type PinNumber 2468", "type LastName Meyer", "tap ButtonLogin" }).ToArray());

                Shows(output, "WebView url file:///android_asset/terms.html\n  buttons: [Cancel] [I Agree]", "> dialog I Agree", "CardEntryActivity", "LoginActivity");
                Assert.Contains("DashboardActivity", Last(output));
            }
        }

        [Fact]
        public void CardlessEnrolmentLogsTheMemberIn()
        {
            using (Service.Start(Url))
            {
                // No card is typed, and agreeing to the terms takes the new member straight to the
                // dashboard showing their points.
                string output = new DeviceRunner().Run(new[] { "tap CardlessEnrollmentButton" }
                    .Concat(Form("1985", "anna@mail.example", "(614) 555-0199", "What is your favorite color?", "2468"))
                    .Concat(new[] { "dialog I Agree" }).ToArray());

                Shows(output, "> tap CardlessEnrollmentButton", "EnrollActivity", "buttons: [Cancel] [I Agree]");
                Assert.Contains("DashboardActivity", Last(output));
                Assert.Contains("Label \"Your Points\"", Last(output));
            }
        }
    }
}
