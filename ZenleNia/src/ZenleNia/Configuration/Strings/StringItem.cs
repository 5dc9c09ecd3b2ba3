/*
 * A key and its value from the string configuration, plus a Used count that starts at 0; all three
 * are settable after construction.
 */
namespace ZenleNia.Configuration.Strings
{
    public class StringItem
    {
        public StringItem(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Counts lookups made through StringManager.String.
        /// </summary>
        public int Used { get; set; }
    }
}
