/*
 * Declares the asynchronous card-account client. Every operation returns a Task, and most wrap
 * their result in KickbackResponse<T>, with object used where no typed payload is declared. Most
 * calls take the card number as their first string. Implementers must expose a settable
 * SecurityMode, a replaceable IRestRpc transport and an exception event. Optional parameters
 * default to null, and company identifiers default to -1.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenleNia
{
	public interface IKickbackApi
	{
		/// <summary>
		/// Event that passes ExceptionEvent data to subscribers; the interface fixes only its
		/// signature, not when it is raised.
		/// </summary>
		event EventHandler<ExceptionEvent> ExceptionEventHandler;
		/// <summary>
		/// Settable on each instance, so one client can switch between High and Normal from one
		/// call to the next.
		/// </summary>
		SecurityMode SecurityMode { get; set; }
		/// <summary>
		/// Transport contract from IRestRpc.cs that takes a NameValue list; because it is settable,
		/// it can be swapped after construction, for example for a test double.
		/// </summary>
		IRestRpc RestRpc { get; set; }

		Task<KickbackResponse<object>> AddParentCard(string cardnumber, string parentcard);
		Task<KickbackResponse<object>> AwaredBonus(string cardnumber, string id, string locationID);
		Task<KickbackResponse<CardFromPhoneResponse>> CardFromPhone(string phone);
		/// <summary>
		/// Optional-parameter defaults come from the static type at the call site, so calls made
		/// through this interface use these null defaults even if an implementation declares
		/// others. Changing a default here only takes effect once the callers are rebuilt.
		/// </summary>
		Task<KickbackResponse<object>> ChangePin(string cardnumber, string PIN, string newpin, string LastName = null, string security1_answer = null, string security2_answer = null);
		Task<KickbackResponse<object>> CheckRegistered(string cardnumber);
		Task<KickbackResponse<object>> Deactivate(string cardnumber, string PIN, string LastName = null);
		Task<KickbackResponse<object>> ExportCustomers(string date);
		Task<KickbackResponse<object>> FetchApiCallsLog(string count);
		Task<KickbackResponse<object>> ForgotPin(string cardnumber, string security1_answer, string security2_answer);
		Task<KickbackResponse<GetBalanceResponse>> GetBalance(string cardnumber);
		Task<KickbackResponse<object>> GetGiftCardBalance(string cardnumber, int giftcardprogram);
		/// <summary>
		/// The payload is plain string-to-string pairs rather than a typed response, just as
		/// VerifyPin returns.
		/// </summary>
		Task<KickbackResponse<Dictionary<string, string>>> GetInfo(string cardnumber, string pin, string LastName = null, string security1_answer = null, string security2_answer = null);
		Task<KickbackResponse<GetIssuesResponse>> GetIssues(string cardnumber, string PIN = null, string LastName = null);
		Task<KickbackResponse<GetLocationsResponse>> GetLocations(string zip, int distance);
		/// <summary>
		/// Like GetLocationsForOfferInBox and CheckPhoneUsed, this returns its response type
		/// directly instead of inside KickbackResponse&lt;T&gt;, so callers handle these results
		/// differently. companyId becomes -1 when the caller omits it.
		/// </summary>
		Task<GetLocationsInBoxResponse> GetLocationsInBox(double northernlat, double southernlat, double westernlong, double easternlong, int companyId = -1);
		Task<KickbackResponse<List<Offer>>> GetCardholderOffersLocationsInBox(string cardnumber, double northernlat, double southernlat, double westernlong, double easternlong, int companyId = -1);
		/// <summary>
		/// Overload that takes the four box edges as one BoundingBox instead of separate northern,
		/// southern, western and eastern coordinates.
		/// </summary>
		Task<KickbackResponse<List<Offer>>> GetCardholderOffersLocationsInBox(string cardnumber, BoundingBox box, int companyId = -1);
		Task<GetLocationsForOffersResponse> GetLocationsForOfferInBox(string cardnumber, string triggerId, double northernlat, double southernlat, double westernlong, double easternlong);
		/// <summary>
		/// BoundingBox form of the overload above; neither form has a companyId parameter.
		/// </summary>
		Task<GetLocationsForOffersResponse> GetLocationsForOfferInBox(string cardnumber, string triggerId, BoundingBox bounds);
		Task<KickbackResponse<OptInStatusResponse>> GetOptInStatus(string cardnumber);
		Task<KickbackResponse<object>> GetParentContributions(string cardnumber, string parentcard);
		Task<KickbackResponse<object>> GetProgramProperties();
		Task<KickbackResponse<GetPunchStatusResponse>> GetPunchStatus(string cardnumber, string pin, long locationId, string LastName = null);
		Task<KickbackResponse<object>> GetRedeem(string cardnumber, string PIN, string LastName = null);
		Task<KickbackResponse<object>> HrAppsSubmit(int LocationAppliedFrom, string FirstName, string LastName, string Email, int gender);
		Task<KickbackResponse<object>> IssuePoints(string cardnumber, string locationID, int points, float amount, string notes);
		Task<KickbackResponse<object>> ListRewards(string cardnumber);
		Task<KickbackResponse<object>> LocationFromStoreId(string storeid);
		Task<KickbackResponse<object>> LogApiCalls(string calls);
		Task<KickbackResponse<GetSecurityQuestionsResponse>> MySecurityQuestions(string cardnumber);
		Task<KickbackResponse<object>> Redeem(string cardnumber, string locationID, int amount, string notes);
		Task<KickbackResponse<object>> RedeemReward(string cardnumber, string PIN, string locationID, string rewardid, string LastName = null);
		/// <summary>
		/// Generic form that passes fields as a NameValue sequence instead of named parameters.
		/// </summary>
		Task<KickbackResponse<object>> Register(IEnumerable<NameValue> values);
		/// <summary>
		/// Typed form in which only cardnumber, pin, lastName, firstName and birthDate are
		/// required. Callers that pass later fields by name break if a parameter here is renamed.
		/// </summary>
		Task<KickbackResponse<object>> Register(string cardnumber, string pin, string lastName, string firstName, string birthDate, string MothersMaiden = null, string security1_id = null, string security1_answer = null, string security2_id = null, string security2_answer = null, string flag1 = null, string Email = null, string DriversLicense = null, string mobile = null, string Address1 = null, string Address2 = null, string City = null, string State = null, string Zip = null, string Country = null, string gender = null, string MiddleName = null, string Prefix = null, string phone = null, string LocationEnrolled = null);
		Task<KickbackResponse<object>> RegisterContestEntry(string LastName, string FirstName, string PromoID, string BirthDate = null, string Notes = null, string Email = null, string phone = null, string Country = null, string City = null, string State = null, string BirthDate2 = null, string Address2 = null, string Address1 = null, string CardNumber = null, string Zip = null, string gender = null);
		Task<KickbackResponse<object>> RemoveParent(string cardnumber);
		Task<KickbackResponse<object>> ReplaceCard(string cardnumber, string PIN, string newcard, string LastName = null);
		Task<KickbackResponse<GetSecurityQuestionsResponse>> SecurityQuestions(string cardnumber);
		Task<KickbackResponse<object>> SetPunch(string cardnumber, string PIN, string locationID, string club);
		Task<KickbackResponse<object>> TransferCard(string cardnumber, string newcard, string PIN = null, string LastName = null);
		Task<KickbackResponse<object>> TransferPoints(string cardnumber, string newcard, int issueFromLocationID, int redeemFromLocationID, string PIN = null, string LastName = null);
		/// <summary>
		/// Both Update overloads take cardnumber and pin first; this one sends any fields as a
		/// NameValue sequence.
		/// </summary>
		Task<KickbackResponse<object>> Update(string cardnumber, string pin, IEnumerable<NameValue> values);
		/// <summary>
		/// Unlike the typed Register, every profile field here is optional, and there is no Prefix
		/// or LocationEnrolled parameter.
		/// </summary>
		Task<KickbackResponse<object>> Update(string cardnumber, string pin, string FirstName = null, string LastName = null, string BirthDate = null, string MothersMaiden = null, string security1_id = null, string security1_answer = null, string security2_id = null, string security2_answer = null, string flag1 = null, string Email = null, string DriversLicense = null, string mobile = null, string Address1 = null, string Address2 = null, string City = null, string State = null, string Zip = null, string Country = null, string gender = null, string MiddleName = null, string phone = null);
		Task<KickbackResponse<object>> UpdateOptInStatus(string cardnumber, string flag1);
		Task<KickbackResponse<object>> ValidateCard(string cardnumber);
		Task<KickbackResponse<object>> HasActivationCode(string cardnumber);
		Task<KickbackResponse<object>> VerifyActivationCode(string cardNumber, string activationCode);
		Task<KickbackResponse<Dictionary<string, string>>> VerifyPin(string cardnumber, string pin, string LastName = null);
		/// <summary>
		/// Takes the same NameValue sequence shape as the generic Register overload.
		/// </summary>
		Task<KickbackResponse<object>> RegisterAndDispense(IEnumerable<NameValue> values);
		Task<CheckPhoneUsedResponse> CheckPhoneUsed(string phoneNumber);
		Task<KickbackResponse<object>> SendResetPinLink(string cardNumber);
	}
}
