/*
 * Defines the shapes that JSON responses deserialize into. Most values stay as raw strings, and
 * callers parse them where needed. Several types are plain List subclasses, so a response can be
 * deserialized to a named type. Question does some cleanup when its properties are set: it
 * replaces an HTML apostrophe entity in the question text and maps a numeric enabled flag to a
 * bool.
 */
using System;
using System.Collections.Generic;
using PCLStorage;
namespace ZenleNia
{
	public class GetBalanceResponse
	{
		public string balance { get; set; }

		/// <summary>
		/// A null balance gives 0. Otherwise float.Parse uses the current culture, and empty or
		/// non-numeric text throws FormatException.
		/// </summary>
		public float GetBalance()
		{
			if (this.balance != null) {
				return float.Parse (balance);
			} else {
				return 0;
			}
		}
	}
	/// <summary>
	/// Every member is kept as text except LocationEnrolled, which is typed object and so takes
	/// whatever value the deserializer produces. Dates and amounts are left for callers to parse.
	/// </summary>
	public class GetInfoResponse
	{
		public string Creation_Date {get;set;}
		public string CardNumber {get;set;}
		public string PIN {get;set;}
		public string LastName {get;set;}
		public string FirstName {get;set;}
		public string Address1 {get;set;}
		public string Address2 {get;set;}
		public string City {get;set;}
		public string State {get;set;}
		public string Zip {get;set;}
		public string Country {get;set;}
		public string phone {get;set;}
		public string mobile {get;set;}
		public string Email {get;set;}
		public string MothersMaiden {get;set;}
		public string ActivationDate {get;set;}
		public string CancellationDate {get;set;}
		public string LastPurchaseDate {get;set;}
		public string LastRedemptionDate {get;set;}
		public string NumberOfRedemptions {get;set;}
		public string DollarsRedeemed {get;set;}
		public string ActiveMember {get;set;}
		public string ParentCardNumber {get;set;}
		public string AccessedFrom {get;set;}
		public string AccessTimes {get;set;}
		public string Notes {get;set;}
		public string AccruedPoints {get;set;}
		public string AccruedDollars {get;set;}
		public string message1 {get;set;}
		public string message2 {get;set;}
		public string message3 {get;set;}
		public string BirthDate {get;set;}
		public string ParentType {get;set;}
		public string PromoID {get;set;}
		public string flag1 {get;set;}
		public string DriversLicense {get;set;}
		public string AccruedGallons {get;set;}
		public string LifeTimePoints {get;set;}

		public string LastTriggerDate {get;set;}
		public string PhoneSelected {get;set;}
		public string CardToTrack1 {get;set;}

		public string GLocationID {get;set;}
		public string MemLPI {get;set;}
		public string MaxDollars {get;set;}
		public string MaxPoints {get;set;}
		public string gender {get;set;}
		public string AnniversaryDate {get;set;}
		public string LifetimeDollars {get;set;}
		public string notes2 {get;set;}
		public string SpouseBirthdate {get;set;}
		public string TriggerGroup {get;set;}
		public string maxtrxperday {get;set;}
		public string maxpointsperday {get;set;}
		public string FirstTrxLocation {get;set;}
		public string FirstTrxDate {get;set;}
		public string FirstTrxCashier {get;set;}
		public string is_onhold {get;set;}
		public object LocationEnrolled {get;set;}
		public string FirstRedemptionDate {get;set;}
		public string PersonalInfoModifiedDate {get;set;}
	}

	public class GetIssuesResponse : List<Issue>
	{
	}

	/// <summary>
	/// The JSON is expected as an object with a "d" member whose "results" member is the location
	/// list. Public fields are used here instead of properties.
	/// </summary>
	public class GetLocationsInBoxResponse
	{
		public GetLocationsInBoxSubResponse d;
	}

	public class GetLocationsInBoxSubResponse
	{
		public GetLocationsResponse results;
	}

	public class GetLocationsResponse : List<Location>
	{
	}

	public class GetPunchStatusResponse : List<Punch>
	{
	}

	/// <summary>
	/// Punch counts are kept as strings.
	/// </summary>
	public class Punch
	{
		public string id { get; set; }
		public string desc { get; set; }
		public string numberToGet { get; set; }
		public string currentPunches { get; set; }
		public string progressLine { get; set; }
	}

	public class GetSecurityQuestionsResponse : List<Question>
	{
	}

	public class Question
	{
		private string _question;

		public string id { get; set; }
		public string question { 
			get
			{
				return _question;
			}
			set
			{
				// Replaces the apostrophe entity, so "What&rsquo;s" is stored as "What's".
				_question = value.Replace("&rsquo;", "'");
			} 
		}
		/// <summary>
		/// Text mirror of Enabled. Null gives false and "1" gives true. Any other integer, such as
		/// "0" or "2", gives false, and non-integer text such as "yes" throws FormatException
		/// during deserialization. Reading it back yields only "1" or "0".
		/// </summary>
		public string enabled
		{
			get
			{
				return Enabled ? "1" : "0";
			}
			set
			{
				if (value == null)
				{
					Enabled = false;
					return;
				}
				else
				{
					int val;
					if (!int.TryParse(value, out val))
					{
						throw new FormatException("enabled");
					}
					Enabled = val == 1;
				}
			}
		}
		public bool Enabled { get; set; }
    }

    /// <summary>
    /// The constants name four opt-in values. flag1 is not checked against them here.
    /// </summary>
    public class OptInStatusResponse
    {
        public const string None = "none";
        public const string Text = "text";
        public const string Email = "email";
        public const string Both = "both";
        public string flag1 { get; set; }
    }
}
