/*
 * One named setting: a boxed value plus a tag recording which factory made it. The typed
 * properties read Value back with different strictness, and their setters replace Value without
 * changing SettingType.
 */
using System;
namespace ZenleNia.Configuration.Model
{
    public class SettingItem
    {
		public static SettingItem New(string name, int value)
		{
			return new SettingItem { Name = name, Value = value, SettingType = SettingType.Integer };
		}

        public static SettingItem New(string name, string value)
		{
			return new SettingItem { Name = name, Value = value, SettingType = SettingType.String };
		}

        public static SettingItem New(string name, bool value)
		{
			return new SettingItem { Name = name, Value = value, SettingType = SettingType.Bool };
		}


        public SettingType SettingType { get; set; }

        public string Name { get; set; }
        public Object Value { get; set; }
        public int IntValue
        {
            get
            {
                // Unboxing needs a boxed int exactly; a string or bool value throws
                // InvalidCastException.
                return (int)Value;
            }
            set
            {
                Value = value;
            }
        }


        public string StringValue
        {
            get
            {
                // A non-string value throws InvalidCastException, while a null value returns null.
                return (string)Value;
            }
            set
            {
                Value = value;
            }
        }

        public bool BoolValue
        {
            get
            {
                // Convert.ToBoolean is lenient: a stored "True" gives true, 0 gives false and null
                // gives false, but a string like "yes" throws FormatException.
                return Convert.ToBoolean(Value);
            }
            set
            {
                Value = value;
            }
        }
    }
}
