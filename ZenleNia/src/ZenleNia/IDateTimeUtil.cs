using System;

namespace ZenleNia
{
    public interface IDateTimeUtil
    {
        /// <summary>
        /// Formats the date and the time as the device's settings show them.
        /// </summary>
        string ConvertToDeviceShortDateFormat(DateTime dateTime);
        string ConvertToDeviceTimeFormat(DateTime dateTime);
    }
}
