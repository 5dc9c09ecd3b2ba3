/*
 * Row model for one card transaction: raw string fields hold the record as received, and computed
 * properties turn them into display text and colors for a transaction table. The color, date-time
 * and string services are resolved from the TinyIoC container each time an instance is created, so
 * they must be registered first. Date and Time both parse trxdate and trxtime through GetDateTime,
 * then format the result in the device's own date and time formats.
 */
using ZenleNia.Configuration.Colors;
using ZenleNia.Configuration.Strings;
using System;
using System.Globalization;
using TinyIoC;
using Xamarin.Forms;

namespace ZenleNia
{
    public class Issue
    {
        ZenleNia.Configuration.Colors.IColorManager FCM = TinyIoCContainer.Current.Resolve<ZenleNia.Configuration.Colors.IColorManager>();
        IDateTimeUtil DTUtil = TinyIoCContainer.Current.Resolve<IDateTimeUtil>();
        ZenleNia.Configuration.Strings.IStringManager SM = TinyIoCContainer.Current.Resolve<ZenleNia.Configuration.Strings.IStringManager>();

		public string cardnumber { get; set; }
		public string name { get; set; }
		public string trxdate { get; set; }
		public string trxtime { get; set; }
		public string quantity { get; set; }
		public string points { get; set; }
		public string gallons { get; set; }
		public string address { get; set; }
		public string city { get; set; }
		public string state { get; set; }
		public string zip { get; set; }
		public string country { get; set; }
		public string phone { get; set; }

		/// <summary>
		/// Only the exact text "1" picks the singular label; "01", "1.0", empty or null all pick
		/// the plural one.
		/// </summary>
		private string pointsLabel {
			get {

                if (points == "1")
                {
                    return SM["profile_transaction_point"];
                }

                return SM["profile_transaction_points"];
			}
		}

		public string Date {
			get {
				return DTUtil.ConvertToDeviceShortDateFormat(GetDateTime());
			}
		}

		public string Time {
			get {
                return DTUtil.ConvertToDeviceTimeFormat(GetDateTime());
			}
		}

		public string Points { get {
				return points + " " + pointsLabel;
			}
		}

		/// <summary>
		/// Tries the date and time together as twelve digits first, then the eight-digit date
		/// alone, which gives midnight; if both fail it returns default(DateTime), equal to
		/// DateTime.MinValue, rather than throwing.
		/// </summary>
		public DateTime GetDateTime() {
			DateTime dt;

			if (!DateTime.TryParseExact(trxdate + trxtime, "yyyyMMddHHmm", null, DateTimeStyles.None, out dt)) {
				if (!DateTime.TryParseExact(trxdate, "yyyyMMdd", null, DateTimeStyles.None, out dt)) {
					dt = new DateTime();
				}
			}

			return dt;

		}

        public Xamarin.Forms.Color TransactionRowTextColor
        {
            get
            {
                return FCM["transaction_table_row_textcolor"];
            }
        }

        public Xamarin.Forms.Color TransactionTableRowBackground
        {
            get
            {
                return FCM["transaction_table_row_background"];
            }
        }
    }
}
