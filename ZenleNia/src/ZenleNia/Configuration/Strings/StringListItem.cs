/*
 * Holds one string-list entry: its name, its text and a usage counter.
 */
namespace ZenleNia.Configuration.Strings
{
    public class StringListItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public int Used { get; set; }
    }
}
