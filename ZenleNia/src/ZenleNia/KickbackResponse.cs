using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZenleNia
{
	/// <summary>
	/// The service's reply {status, message, data, ...}; status 0 is success. A call that failed
	/// with an exception comes back with Exception set and a FatalError status.
	/// </summary>
	public class KickbackResponse<T>
	{
		public int Status { get; set; }
		public KickbackStatusCode StatusCode => (KickbackStatusCode)Status;
		public string Message { get; set; }
		public T Data { get; set; }
		public bool IsValid { get; set; }
		public string ActivationCode { get; set; }
		public string CardNumber { get; set; }
		public Dictionary<string, string> SpecialOffers { get; set; }
		[JsonIgnore]
		public Exception Exception { get; set; }
		public bool Succeeded => Status == (int)KickbackStatusCode.Success && Exception == null;
	}

	public class CardFromPhoneResponse
	{
		public string CardNumber { get; set; }
	}

	/// <summary>
	/// Its own reply shape {status, message, used}, not a KickbackResponse.
	/// </summary>
	public class CheckPhoneUsedResponse
	{
		public int Status { get; set; }
		public string Message { get; set; }
		public bool Used { get; set; }
		[JsonIgnore]
		public Exception Exception { get; set; }
		public bool Succeeded => Status == (int)KickbackStatusCode.Success && Exception == null;
	}
}
