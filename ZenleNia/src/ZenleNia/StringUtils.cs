using System.Text.RegularExpressions;

namespace ZenleNia
{
    public static class StringUtils
    {
        /// <summary>
        /// Fills each {name} in format with the value of source's property of that name, e.g.
        /// "Lengths {cardLengths}" with new { cardLengths = "16" } gives "Lengths 16". A name the
        /// source lacks is left as it is.
        /// </summary>
        public static string FormatWith(this string format, object source)
        {
            if (format == null || source == null)
                return format;

            return Regex.Replace(format, @"\{(\w+)\}", match =>
            {
                var property = source.GetType().GetProperty(match.Groups[1].Value);
                return property == null ? match.Value : property.GetValue(source, null)?.ToString();
            });
        }

        public static bool IsNonEmpty(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Fills the CARD_NUMBER and PROGRAM placeholders of a configured URL; null stays null.
        /// </summary>
        public static string KbUrlSubstitute(string url)
        {
            return url?.Replace("CARD_NUMBER", Singleton<UserController>.Instance.CardnumberStripped)
                .Replace("PROGRAM", Singleton<NetworkManager>.Instance.ApiConfiguration.Program);
        }
    }
}
