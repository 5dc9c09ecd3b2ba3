/*
 * Pairs a title with a gender code (1 female, 2 male) and parses that pair from text such as
 * "f:Ms".
 */
namespace ZenleNia
{
    using System;
	using System.Text.RegularExpressions;

    public class Honorific
    {
        public const int Female = 1;
        public const int Male = 2;
        public const int Unknown = 0;

        public Honorific() { }
        public Honorific(bool isFemale, string title)
        { this.Title = title; this.ApiValue = isFemale ? Female : Male; }

        public string Title { get; set; }
        public int ApiValue { get; set; }

        public bool Matches(string str)
        {
            // Comparison ignores case, but only the argument is trimmed, so a Title with
            // surrounding spaces never matches.
            return Title.ToLower() == str.ToLower().Trim();
        }
        public static Honorific FromString(string str)
        {
			// The pattern may match anywhere in the input, and \w+ stops at the first non-word
			// character, so "x M:Mrs. y" yields a male honorific titled Mrs.
			var rx = Regex.Match(str, @"([mMfF]):(\w+)");
			if (!rx.Groups[0].Success)
				throw new ArgumentException("Input invalid: \"" + str + "\"");

            var gender = rx.Groups[1].Value;
            var honorific = rx.Groups[2].Value;
			// Only Female or Male come out of this parser; Unknown (0) appears only as the default
			// ApiValue after the parameterless constructor.
			return new Honorific(gender.ToLower() == "f", honorific);
		}
    }
}
