/*
 * Uses DateTime's short date and short time strings, which follow the current culture's patterns.
 */
using System;
using ZenleNia;

namespace VallaVel
{
    /// <summary>
    /// Formats in the device's culture.
    /// </summary>
    public class DateTimeUtil : IDateTimeUtil
    {
        public string ConvertToDeviceShortDateFormat(DateTime date)
        {
            return date.ToShortDateString();
        }

        public string ConvertToDeviceTimeFormat(DateTime date)
        {
            return date.ToShortTimeString();
        }
    }
}
