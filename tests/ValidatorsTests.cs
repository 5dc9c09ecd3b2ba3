/*
 * Tests the validators from KickbackValidations against accepted and rejected inputs: card
 * numbers, activation codes, PIN patterns, required fields, birthdays and emails. Each test builds
 * a validator and calls IsValid only, so the tests share no state and need no TestApp setup.
 */
using System;
using System.Globalization;
using KickbackValidations;
using Xunit;

namespace Tests
{
    public class ValidatorsTests
    {
        [Fact]
        public void CardNumberHasAnAllowedLengthWithOrWithoutHyphens()
        {
            // Hyphens are not counted: "1234-5678-9012-3456" has 16 digits and passes,
            // "1234-5678-9012-34" has 14 and fails, and "…345a" fails on its letter even though
            // its 15 digits are an allowed length.
            var validator = new KickbackCardValidator(new[] { 15, 16 });

            Assert.True(validator.IsValid("1234-5678-9012-3456"));
            Assert.True(validator.IsValid("123456789012345"));
            Assert.False(validator.IsValid("1234-5678-9012-34"));
            Assert.False(validator.IsValid("1234-5678-9012-345a"));
            // An empty string has zero digits, which is not an allowed length.
            Assert.False(validator.IsValid(""));
        }

        [Fact]
        public void ActivationCodeIsExactlyItsLengthInDigits()
        {
            var validator = new ActivationCodeValidator(6);

            // Leading zeros count as digits, so "012345" has the full six.
            Assert.True(validator.IsValid("012345"));
            Assert.False(validator.IsValid("12345"));
            Assert.False(validator.IsValid("1234567"));
            Assert.False(validator.IsValid("12a456"));
        }

        [Fact]
        public void PinPatterns()
        {
            // Login and the security screen: 4 to 30 characters, no whitespace.
            var login = new RegexValidator("^\\S{4,30}$");
            // "ab12" is exactly the four-character minimum; "123" below is one short.
            Assert.True(login.IsValid("ab12"));
            Assert.False(login.IsValid("123"));
            // The space breaks the \S run, so the anchored pattern cannot match.
            Assert.False(login.IsValid("12 34"));

            // Enrolment: exactly four digits.
            var enrol = new RegexValidator("^[0-9]{4}$");
            Assert.True(enrol.IsValid("0427"));
            Assert.False(enrol.IsValid("04271"));
        }

        [Fact]
        public void BlankIsNullOrEmpty()
        {
            var validator = new MustNotBeNullOrEmpty();

            // Null is rejected rather than throwing.
            Assert.False(validator.IsValid(null));
            Assert.False(validator.IsValid(""));
            Assert.True(validator.IsValid("Smith"));
        }

        [Fact]
        public void BirthdayIsARealDateOfSomeoneAtLeast18()
        {
            var validator = new BirthdayValidator();
            // The form gives month name/day/year, e.g. "March/5/1990".
            Func<DateTime, string> form = d => d.ToString("MMMM/d/yyyy", CultureInfo.CurrentCulture);

            // Turning 18 today is the boundary: that date passes, and one day later fails. Month
            // names come from the current culture, so the validator has to parse them in that same
            // culture.
            Assert.True(validator.IsValid(form(DateTime.Today.AddYears(-18))));
            Assert.False(validator.IsValid(form(DateTime.Today.AddYears(-18).AddDays(1))));
            // The format is well formed but the day does not exist, so it is rejected.
            Assert.False(validator.IsValid("February/30/1990"));
        }

        [Fact]
        public void EmailHasANameAndADottedDomain()
        {
            var validator = new EmailValidator();

            Assert.True(validator.IsValid("jo.smith@example.com"));
            // The domain has no dot, and the next case fails because of the space in the name.
            Assert.False(validator.IsValid("jo.smith@example"));
            Assert.False(validator.IsValid("jo smith@example.com"));
        }
    }
}
