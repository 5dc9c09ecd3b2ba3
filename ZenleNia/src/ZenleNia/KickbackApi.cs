// Wire format: each call is one form POST to api_base with the fields
//   method   = the IKickbackApi member name (e.g. "VerifyPin")
//   username = the app's API name, password = the app's API password (settings
//              kickback_api_name_android / kickback_api_password_android)
//   and the call's own fields, named exactly as the member's parameters are named
//   (cardnumber, pin, PIN, LastName, security1_answer, cardNumber, activationCode, phone,
//   phoneNumber, northernlat, southernlat, westernlong, easternlong, companyId, triggerId, ...);
//   the name/value overloads (Register, Update, RegisterAndDispense) send their pairs as given.
// companyId is sent only by the location calls; -1 sends the company_id setting. Numbers are
// written in the invariant culture. LastName and the security answers go only in High security
// mode, and only when given. The reply is JSON: {status, message, data, isValid, activationCode,
// cardNumber, specialOffers} for KickbackResponse<T>, {d:{results:[...]}} for GetLocationsInBox,
// {data:[...]} for GetLocationsForOfferInBox and {status, message, used} for CheckPhoneUsed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ZenleNia.Configuration.Model;

namespace ZenleNia
{
	/// <summary>
	/// Implements IKickbackApi by turning each member into an ordered list of NameValue pairs and
	/// passing it to Call or Send, which prepend the method name and credentials and hand the list
	/// to RestRpc. A failed call does not throw to the caller: it raises ExceptionEventHandler and
	/// returns a fallback response.
	/// </summary>
	public class KickbackApi : IKickbackApi
	{
		/// <summary>
		/// Supplies the credentials for every post and the CompanyId that a companyId of -1 stands
		/// for.
		/// </summary>
		readonly ApiConfiguration configuration;

		public KickbackApi(ApiConfiguration configuration)
		{
			this.configuration = configuration;
		}

		/// <summary>
		/// Raised once for each exception caught in Send, before that call's fallback response is
		/// returned.
		/// </summary>
		public event EventHandler<ExceptionEvent> ExceptionEventHandler;
		/// <summary>
		/// Read by Secured on every call, so a change applies to the calls made after it.
		/// </summary>
		public SecurityMode SecurityMode { get; set; }
		/// <summary>
		/// Must be set before any member is called, because Send awaits RestRpc.Call.
		/// </summary>
		public IRestRpc RestRpc { get; set; }

		/// <summary>
		/// CallerMemberName gives Call the name of the member that calls it, so the method field
		/// follows the member's name; for example, AwaredBonus posts method=AwaredBonus, and
		/// renaming a member changes what is sent.
		/// </summary>
		public Task<KickbackResponse<object>> AddParentCard(string cardnumber, string parentcard) => Call<object>(Fields("cardnumber", cardnumber, "parentcard", parentcard));
		public Task<KickbackResponse<object>> AwaredBonus(string cardnumber, string id, string locationID) => Call<object>(Fields("cardnumber", cardnumber, "id", id, "locationID", locationID));
		public Task<KickbackResponse<CardFromPhoneResponse>> CardFromPhone(string phone) => Call<CardFromPhoneResponse>(Fields("phone", phone));
		/// <summary>
		/// Secured appends after the base fields. In High mode with every answer given, the order
		/// is cardnumber, PIN, newpin, LastName, security1_answer, security2_answer.
		/// </summary>
		public Task<KickbackResponse<object>> ChangePin(string cardnumber, string PIN, string newpin, string LastName = null, string security1_answer = null, string security2_answer = null) => Call<object>(Secured(Fields("cardnumber", cardnumber, "PIN", PIN, "newpin", newpin), LastName, security1_answer, security2_answer));
		public Task<KickbackResponse<object>> CheckRegistered(string cardnumber) => Call<object>(Fields("cardnumber", cardnumber));
		public Task<KickbackResponse<object>> Deactivate(string cardnumber, string PIN, string LastName = null) => Call<object>(Secured(Fields("cardnumber", cardnumber, "PIN", PIN), LastName));
		public Task<KickbackResponse<object>> ExportCustomers(string date) => Call<object>(Fields("date", date));
		public Task<KickbackResponse<object>> FetchApiCallsLog(string count) => Call<object>(Fields("count", count));
		public Task<KickbackResponse<object>> ForgotPin(string cardnumber, string security1_answer, string security2_answer) => Call<object>(Fields("cardnumber", cardnumber, "security1_answer", security1_answer, "security2_answer", security2_answer));
		public Task<KickbackResponse<GetBalanceResponse>> GetBalance(string cardnumber) => Call<GetBalanceResponse>(Fields("cardnumber", cardnumber));
		public Task<KickbackResponse<object>> GetGiftCardBalance(string cardnumber, int giftcardprogram) => Call<object>(Fields("cardnumber", cardnumber, "giftcardprogram", giftcardprogram));
		public Task<KickbackResponse<Dictionary<string, string>>> GetInfo(string cardnumber, string pin, string LastName = null, string security1_answer = null, string security2_answer = null) => Call<Dictionary<string, string>>(Secured(Fields("cardnumber", cardnumber, "pin", pin), LastName, security1_answer, security2_answer));
		public Task<KickbackResponse<GetIssuesResponse>> GetIssues(string cardnumber, string PIN = null, string LastName = null) => Call<GetIssuesResponse>(Secured(Fields("cardnumber", cardnumber, "PIN", PIN), LastName));
		public Task<KickbackResponse<GetLocationsResponse>> GetLocations(string zip, int distance) => Call<GetLocationsResponse>(Fields("zip", zip, "distance", distance));

		/// <summary>
		/// The reply is not a KickbackResponse, so Send is used directly and the method name is
		/// passed with nameof. On failure this returns a new, empty GetLocationsInBoxResponse with
		/// no status or message set.
		/// </summary>
		public Task<GetLocationsInBoxResponse> GetLocationsInBox(double northernlat, double southernlat, double westernlong, double easternlong, int companyId = -1)
		{
			// Company(-1) sends configuration.CompanyId; any other value, such as 7, is sent
			// unchanged.
			return Send(Fields("northernlat", northernlat, "southernlat", southernlat, "westernlong", westernlong, "easternlong", easternlong, "companyId", Company(companyId)), nameof(GetLocationsInBox), e => new GetLocationsInBoxResponse());
		}

		public Task<KickbackResponse<List<Offer>>> GetCardholderOffersLocationsInBox(string cardnumber, double northernlat, double southernlat, double westernlong, double easternlong, int companyId = -1) => Call<List<Offer>>(Fields("cardnumber", cardnumber, "northernlat", northernlat, "southernlat", southernlat, "westernlong", westernlong, "easternlong", easternlong, "companyId", Company(companyId)));
		/// <summary>
		/// Unpacks the box and forwards to the overload above; that overload's own Call still sends
		/// the name GetCardholderOffersLocationsInBox.
		/// </summary>
		public Task<KickbackResponse<List<Offer>>> GetCardholderOffersLocationsInBox(string cardnumber, BoundingBox box, int companyId = -1) => GetCardholderOffersLocationsInBox(cardnumber, box.northernlat, box.southernlat, box.westernlong, box.easternlong, companyId);

		public Task<GetLocationsForOffersResponse> GetLocationsForOfferInBox(string cardnumber, string triggerId, double northernlat, double southernlat, double westernlong, double easternlong)
		{
			// No companyId is sent here, unlike the two box queries above.
			return Send(Fields("cardnumber", cardnumber, "triggerId", triggerId, "northernlat", northernlat, "southernlat", southernlat, "westernlong", westernlong, "easternlong", easternlong), nameof(GetLocationsForOfferInBox), e => new GetLocationsForOffersResponse());
		}

		public Task<GetLocationsForOffersResponse> GetLocationsForOfferInBox(string cardnumber, string triggerId, BoundingBox bounds) => GetLocationsForOfferInBox(cardnumber, triggerId, bounds.northernlat, bounds.southernlat, bounds.westernlong, bounds.easternlong);
		public Task<KickbackResponse<OptInStatusResponse>> GetOptInStatus(string cardnumber) => Call<OptInStatusResponse>(Fields("cardnumber", cardnumber));
		public Task<KickbackResponse<object>> GetParentContributions(string cardnumber, string parentcard) => Call<object>(Fields("cardnumber", cardnumber, "parentcard", parentcard));
		/// <summary>
		/// An empty Fields list, so only method, username and password are posted.
		/// </summary>
		public Task<KickbackResponse<object>> GetProgramProperties() => Call<object>(Fields());
		public Task<KickbackResponse<GetPunchStatusResponse>> GetPunchStatus(string cardnumber, string pin, long locationId, string LastName = null) => Call<GetPunchStatusResponse>(Secured(Fields("cardnumber", cardnumber, "pin", pin, "locationId", locationId), LastName));
		public Task<KickbackResponse<object>> GetRedeem(string cardnumber, string PIN, string LastName = null) => Call<object>(Secured(Fields("cardnumber", cardnumber, "PIN", PIN), LastName));
		public Task<KickbackResponse<object>> HrAppsSubmit(int LocationAppliedFrom, string FirstName, string LastName, string Email, int gender) => Call<object>(Fields("LocationAppliedFrom", LocationAppliedFrom, "FirstName", FirstName, "LastName", LastName, "Email", Email, "gender", gender));
		public Task<KickbackResponse<object>> IssuePoints(string cardnumber, string locationID, int points, float amount, string notes) => Call<object>(Fields("cardnumber", cardnumber, "locationID", locationID, "points", points, "amount", amount, "notes", notes));
		public Task<KickbackResponse<object>> ListRewards(string cardnumber) => Call<object>(Fields("cardnumber", cardnumber));
		public Task<KickbackResponse<object>> LocationFromStoreId(string storeid) => Call<object>(Fields("storeid", storeid));
		public Task<KickbackResponse<object>> LogApiCalls(string calls) => Call<object>(Fields("calls", calls));
		public Task<KickbackResponse<GetSecurityQuestionsResponse>> MySecurityQuestions(string cardnumber) => Call<GetSecurityQuestionsResponse>(Fields("cardnumber", cardnumber));
		public Task<KickbackResponse<object>> Redeem(string cardnumber, string locationID, int amount, string notes) => Call<object>(Fields("cardnumber", cardnumber, "locationID", locationID, "amount", amount, "notes", notes));
		public Task<KickbackResponse<object>> RedeemReward(string cardnumber, string PIN, string locationID, string rewardid, string LastName = null) => Call<object>(Secured(Fields("cardnumber", cardnumber, "PIN", PIN, "locationID", locationID, "rewardid", rewardid), LastName));
		/// <summary>
		/// ToList copies the caller's pairs, so the insert in Send changes the copy and not the
		/// caller's collection.
		/// </summary>
		public Task<KickbackResponse<object>> Register(IEnumerable<NameValue> values) => Call<object>(values.ToList());

		public Task<KickbackResponse<object>> Register(string cardnumber, string pin, string lastName, string firstName, string birthDate, string MothersMaiden = null, string security1_id = null, string security1_answer = null, string security2_id = null, string security2_answer = null, string flag1 = null, string Email = null, string DriversLicense = null, string mobile = null, string Address1 = null, string Address2 = null, string City = null, string State = null, string Zip = null, string Country = null, string gender = null, string MiddleName = null, string Prefix = null, string phone = null, string LocationEnrolled = null)
		{
			return Call<object>(Fields("cardnumber", cardnumber, "pin", pin, "lastName", lastName, "firstName", firstName, "birthDate", birthDate, "MothersMaiden", MothersMaiden, "security1_id", security1_id, "security1_answer", security1_answer, "security2_id", security2_id, "security2_answer", security2_answer, "flag1", flag1, "Email", Email, "DriversLicense", DriversLicense, "mobile", mobile, "Address1", Address1, "Address2", Address2, "City", City, "State", State, "Zip", Zip, "Country", Country, "gender", gender, "MiddleName", MiddleName, "Prefix", Prefix, "phone", phone, "LocationEnrolled", LocationEnrolled));
		}

		public Task<KickbackResponse<object>> RegisterContestEntry(string LastName, string FirstName, string PromoID, string BirthDate = null, string Notes = null, string Email = null, string phone = null, string Country = null, string City = null, string State = null, string BirthDate2 = null, string Address2 = null, string Address1 = null, string CardNumber = null, string Zip = null, string gender = null)
		{
			return Call<object>(Fields("LastName", LastName, "FirstName", FirstName, "PromoID", PromoID, "BirthDate", BirthDate, "Notes", Notes, "Email", Email, "phone", phone, "Country", Country, "City", City, "State", State, "BirthDate2", BirthDate2, "Address2", Address2, "Address1", Address1, "CardNumber", CardNumber, "Zip", Zip, "gender", gender));
		}

		public Task<KickbackResponse<object>> RemoveParent(string cardnumber) => Call<object>(Fields("cardnumber", cardnumber));
		public Task<KickbackResponse<object>> ReplaceCard(string cardnumber, string PIN, string newcard, string LastName = null) => Call<object>(Secured(Fields("cardnumber", cardnumber, "PIN", PIN, "newcard", newcard), LastName));
		public Task<KickbackResponse<GetSecurityQuestionsResponse>> SecurityQuestions(string cardnumber) => Call<GetSecurityQuestionsResponse>(Fields("cardnumber", cardnumber));
		public Task<KickbackResponse<object>> SetPunch(string cardnumber, string PIN, string locationID, string club) => Call<object>(Fields("cardnumber", cardnumber, "PIN", PIN, "locationID", locationID, "club", club));
		public Task<KickbackResponse<object>> TransferCard(string cardnumber, string newcard, string PIN = null, string LastName = null) => Call<object>(Secured(Fields("cardnumber", cardnumber, "newcard", newcard, "PIN", PIN), LastName));
		public Task<KickbackResponse<object>> TransferPoints(string cardnumber, string newcard, int issueFromLocationID, int redeemFromLocationID, string PIN = null, string LastName = null) => Call<object>(Secured(Fields("cardnumber", cardnumber, "newcard", newcard, "issueFromLocationID", issueFromLocationID, "redeemFromLocationID", redeemFromLocationID, "PIN", PIN), LastName));
		/// <summary>
		/// After Send, the post order is method, username, password, cardnumber, pin, then the
		/// given pairs in their order.
		/// </summary>
		public Task<KickbackResponse<object>> Update(string cardnumber, string pin, IEnumerable<NameValue> values) => Call<object>(Fields("cardnumber", cardnumber, "pin", pin).Concat(values).ToList());

		public Task<KickbackResponse<object>> Update(string cardnumber, string pin, string FirstName = null, string LastName = null, string BirthDate = null, string MothersMaiden = null, string security1_id = null, string security1_answer = null, string security2_id = null, string security2_answer = null, string flag1 = null, string Email = null, string DriversLicense = null, string mobile = null, string Address1 = null, string Address2 = null, string City = null, string State = null, string Zip = null, string Country = null, string gender = null, string MiddleName = null, string phone = null)
		{
			return Call<object>(Fields("cardnumber", cardnumber, "pin", pin, "FirstName", FirstName, "LastName", LastName, "BirthDate", BirthDate, "MothersMaiden", MothersMaiden, "security1_id", security1_id, "security1_answer", security1_answer, "security2_id", security2_id, "security2_answer", security2_answer, "flag1", flag1, "Email", Email, "DriversLicense", DriversLicense, "mobile", mobile, "Address1", Address1, "Address2", Address2, "City", City, "State", State, "Zip", Zip, "Country", Country, "gender", gender, "MiddleName", MiddleName, "phone", phone));
		}

		public Task<KickbackResponse<object>> UpdateOptInStatus(string cardnumber, string flag1) => Call<object>(Fields("cardnumber", cardnumber, "flag1", flag1));
		public Task<KickbackResponse<object>> ValidateCard(string cardnumber) => Call<object>(Fields("cardnumber", cardnumber));
		public Task<KickbackResponse<object>> HasActivationCode(string cardnumber) => Call<object>(Fields("cardnumber", cardnumber));
		public Task<KickbackResponse<object>> VerifyActivationCode(string cardNumber, string activationCode) => Call<object>(Fields("cardNumber", cardNumber, "activationCode", activationCode));
		public Task<KickbackResponse<Dictionary<string, string>>> VerifyPin(string cardnumber, string pin, string LastName = null) => Call<Dictionary<string, string>>(Secured(Fields("cardnumber", cardnumber, "pin", pin), LastName));
		/// <summary>
		/// Copies the pairs for the same reason as Register(values).
		/// </summary>
		public Task<KickbackResponse<object>> RegisterAndDispense(IEnumerable<NameValue> values) => Call<object>(values.ToList());

		public Task<CheckPhoneUsedResponse> CheckPhoneUsed(string phoneNumber)
		{
			// Its fallback matches Call's: FatalError status, the exception's message and the
			// exception itself.
			return Send(Fields("phoneNumber", phoneNumber), nameof(CheckPhoneUsed), e => new CheckPhoneUsedResponse { Status = (int)KickbackStatusCode.FatalError, Message = e.Message, Exception = e });
		}

		public Task<KickbackResponse<object>> SendResetPinLink(string cardNumber) => Call<object>(Fields("cardNumber", cardNumber));

		/// <summary>
		/// Pairs given as name, value, name, value...; a null value is left out of the post.
		/// </summary>
		static List<NameValue> Fields(params object[] nameValues)
		{
			// Each call builds a new list, so Secured and Send can add to it freely.
			var values = new List<NameValue>();
			// The arguments must come in name, value order with an even count, or reading i + 1
			// goes past the end of the array.
			for (int i = 0; i < nameValues.Length; i += 2)
			{
				var value = nameValues[i + 1];
				// Numbers and other IFormattable values are formatted with the invariant culture;
				// a string passes through the cast unchanged, and a null value stays null in the
				// NameValue.
				values.Add(new NameValue((string)nameValues[i], value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : (string)value));
			}
			return values;
		}

		List<NameValue> Secured(List<NameValue> values, string LastName, string security1_answer = null, string security2_answer = null)
		{
			// Adds to the list it is given and returns that same list. In any mode other than
			// High, the values pass through untouched.
			if (SecurityMode == SecurityMode.High)
			{
				values.AddIfNotNull(nameof(LastName), LastName);
				values.AddIfNotNull(nameof(security1_answer), security1_answer);
				values.AddIfNotNull(nameof(security2_answer), security2_answer);
			}
			return values;
		}

		/// <summary>
		/// -1 acts as "use the configured company"; no other value is replaced.
		/// </summary>
		int Company(int companyId) => companyId == -1 ? configuration.CompanyId : companyId;

		Task<KickbackResponse<T>> Call<T>(List<NameValue> values, [CallerMemberName] string method = null)
		{
			// A failure becomes a KickbackResponse<T> with FatalError status, the exception's
			// message and the exception, so callers check Status instead of catching.
			return Send(values, method, e => new KickbackResponse<T> { Status = (int)KickbackStatusCode.FatalError, Message = e.Message, Exception = e });
		}

		async Task<R> Send<R>(List<NameValue> values, string method, Func<Exception, R> failed) where R : class
		{
			// Inserted at index 0, so method, username and password are always the first three
			// pairs, ahead of the call's own fields.
			values.InsertRange(0, Fields("method", method, UserController.USERNAME, configuration.Username, UserController.PASSWORD, configuration.Password));
			try
			{
				// Any exception from RestRpc.Call or from awaiting its result is caught below.
				return await RestRpc.Call<R>(values);
			}
			catch (Exception e)
			{
				// The handler runs before the fallback is built, and only when a subscriber is
				// attached.
				ExceptionEventHandler?.Invoke(this, new ExceptionEvent { Exception = e });
				return failed(e);
			}
		}
	}
}
