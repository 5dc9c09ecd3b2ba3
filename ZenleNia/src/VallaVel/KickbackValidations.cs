using System;
using System.Linq;
using System.Text.RegularExpressions;
using ZenleNia;

namespace KickbackValidations
{
    public abstract class Validator
    {
        public abstract bool IsValid(string value);
    }

    public class RegexValidator : Validator
    {
        readonly string pattern;

        public RegexValidator(string pattern)
        {
            this.pattern = pattern;
        }

        public override bool IsValid(string value)
        {
            return value != null && Regex.IsMatch(value, pattern);
        }
    }

    public class MustNotBeNullOrEmpty : Validator
    {
        public override bool IsValid(string value)
        {
            return !string.IsNullOrEmpty(value);
        }
    }

    /// <summary>
    /// Digits only, with the hyphens the card entry screen groups them with; the digit count must
    /// be one of the allowed lengths.
    /// </summary>
    public class KickbackCardValidator : Validator
    {
        readonly int[] lengths;

        public KickbackCardValidator(int[] lengths)
        {
            this.lengths = lengths;
        }

        public override bool IsValid(string value)
        {
            var digits = (value ?? "").Replace("-", "");
            return Regex.IsMatch(digits, "^[0-9]+$") && lengths.Contains(digits.Length);
        }
    }

    public class ActivationCodeValidator : RegexValidator
    {
        public ActivationCodeValidator(int length) : base("^[0-9]{" + length + "}$")
        {
        }
    }

    /// <summary>
    /// A date the device culture can read, of a member at least 18 years old.
    /// </summary>
    public class BirthdayValidator : Validator
    {
        public override bool IsValid(string value)
        {
            DateTime birthDate;
            return DateTime.TryParse(value, out birthDate) && birthDate.GetAge() >= 18;
        }
    }

    public class EmailValidator : RegexValidator
    {
        public EmailValidator() : base(@"^[^@\s]+@[^@\s]+\.[^@\s]+$")
        {
        }
    }
}
