/*
 * A mutable name/value pair that always stores its value as a string; the int and double
 * constructors convert with ToString, which follows the current culture.
 */
using System.Diagnostics;

namespace ZenleNia
{
    [DebuggerDisplay("{Name}:{Value}")]
    public class NameValue
    {
        public NameValue() { }

		public NameValue(string n, string v)
        {
            Name = n; Value = v;
        }

		public NameValue(string n, int v)
		{
			Name = n; Value = v.ToString();
		}

		public NameValue(string n, double v)
		{
			Name = n; Value = v.ToString();
		}


		public string Name { get; set; }

		public string Value { get; set; }
	}
}
