/*
 * Holds three unrelated helpers: dictionary readers that turn missing or bad entries into
 * defaults, a converter from DateTime to Unix time, and a card-usage record that is kept as one
 * JSON list in local storage. Each Save reads the whole attempts file, appends the new record and
 * rewrites the file. GetAttempts reads the same file back. AttemptsInPast then filters a list by a
 * time window measured back from the current local time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PCLStorage;

namespace ZenleNia
{
	public static class ResponseHelper 
	{		
		/// <summary>
		/// A missing key, a null value or unparsable text all give default(DateTime), which is
		/// DateTime.MinValue. TryParse also writes that value to val when it fails.
		/// </summary>
		public static DateTime DateOrDefault(this Dictionary<string, string> me, string key)
		{
			DateTime val = default(DateTime);
			if (!me.ContainsKey(key))
				return val;

			DateTime.TryParse (me [key], out val);
			return val;
		}

		/// <summary>
		/// The value under key, or null when the key is missing.
		/// </summary>
		public static string GetString(this Dictionary<string, string> me, string key)
		{
			string val;
			return me.TryGetValue(key, out val) ? val : null;
		}

		/// <summary>
		/// "true" or "false" in any case; anything else, or a missing key, gives defaultValue.
		/// </summary>
		public static bool GetBool(this Dictionary<string, string> me, string key, bool defaultValue)
		{
			bool result;
			return bool.TryParse(me.GetString(key), out result) ? result : defaultValue;
		}
	}

	public static class DateTimeUtils
	{
		private static readonly DateTime EpochDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// SpecifyKind only relabels the value without shifting it. ToUniversalTime then shifts it
		/// only when the kind is Local, so with the default Utc kind the clock value is used as is.
		/// Seconds are rounded to a whole number before the optional multiplication. For example,
		/// 00:01:30.6 UTC on the epoch day gives 90.6, then 91, then 91000 in milliseconds, so
		/// milliseconds always end in 000. A null date gives null.
		/// </summary>
		public static long? ConvertDateTimeToUnixTime(DateTime? date, bool isDatarequiredInMilliSeconds = false, DateTimeKind dateTimeKind = DateTimeKind.Utc)
		{
			if (date != null)
			{
				return (Convert.ToInt64((DateTime.SpecifyKind(date.Value,dateTimeKind).ToUniversalTime() - EpochDateTime).TotalSeconds)* (isDatarequiredInMilliSeconds?1000:1));
			}

			return null;

		}
	}

/// <summary>
/// One login or register attempt with a card number, a local timestamp, optional coordinates and
/// whether it caused a lockout.
/// </summary>
public class CardUsageAttempt
	{

		public enum Types
		{
			Login,
			Register
		}

		public string CardNumber { get; set; }
		public DateTime Date { get; set; }
		public double? Lat { get; set; }
		public double? Lon { get; set; }

		public bool CausedLockout { get; set; }

		public CardUsageAttempt()
		{
			// The parameterless constructor also stamps the local time, but deserialization then
			// overwrites Date with the stored value.
			this.Date = DateTime.Now;
		}

		public CardUsageAttempt(string cardNumber, double? lat, double? lon, bool causedLockout)
		{
			this.CardNumber = cardNumber;
			this.CausedLockout = causedLockout;
			this.Lat = lat;
			this.Lon = lon;
			this.Date = DateTime.Now;
		}

		/// <summary>
		/// Both bounds are strict. With hours = 24, an attempt from 23 hours ago is kept, while one
		/// from 25 hours ago, or one dated exactly now or later, is dropped. A zero or negative
		/// hours value returns an empty list.
		/// </summary>
		public static List<CardUsageAttempt> AttemptsInPast(List<CardUsageAttempt> attempts, int hours)
		{
			DateTime now = DateTime.Now;
			DateTime start = now.AddHours(hours * (-1));
			return attempts.Where(attempt => (attempt.Date > start && attempt.Date < now)).ToList();
		}

		public static async Task<List<CardUsageAttempt>> GetAttempts()
		{
			// The folder and file are created if absent, so a first run reads an empty file rather
			// than failing.
			IFile attemptsFile = await (await FileSystem.Current.LocalStorage.CreateFolderAsync ("cardUsage", CreationCollisionOption.OpenIfExists)).CreateFileAsync ("attempts.json", CreationCollisionOption.OpenIfExists);

			try {
				List<CardUsageAttempt> ret = JsonConvert.DeserializeObject<List<CardUsageAttempt>> (await attemptsFile.ReadAllTextAsync());
				// A null result means no stored list, and it becomes an empty list so callers
				// never get null.
				if (ret == null) {
					return new List<CardUsageAttempt>();
				}
				return ret;
			} catch (JsonException) {
				return new List<CardUsageAttempt>();
			}
		}

		/// <summary>
		/// Read-modify-write of the whole file: existing records are loaded, this record is
		/// appended, and the full list is written back.
		/// </summary>
		public async Task Save()
		{
			IFile attemptsFile = await (await FileSystem.Current.LocalStorage.CreateFolderAsync ("cardUsage", CreationCollisionOption.OpenIfExists)).CreateFileAsync ("attempts.json", CreationCollisionOption.OpenIfExists);

			List<CardUsageAttempt> attempts = new List<CardUsageAttempt>();

			try
			{
                var deserialized = JsonConvert.DeserializeObject<List<CardUsageAttempt>>(await attemptsFile.ReadAllTextAsync());
                if (deserialized != null)
                {
                    attempts.AddRange(deserialized);
                }
                attempts.Add(this);
			}
			catch (JsonException)
			{
				// When the stored JSON cannot be parsed, the earlier records are discarded. The
				// file is overwritten with a list holding only this attempt.
				attempts.Clear();
				attempts.Add(this);
			}

			await attemptsFile.WriteAllTextAsync (JsonConvert.SerializeObject (attempts));
		}
		
	}
}
