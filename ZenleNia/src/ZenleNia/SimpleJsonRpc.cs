/*
 * Posts name-value pairs as a form-encoded body to uri, optionally extended by a path, and returns
 * the body text. The Call methods then deserialize that text into R. Member-level deserialization
 * errors are logged and skipped instead of thrown.
 */
using System;
using System.Text;
using System.Net;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Threading.Tasks;
using ZenleNia.Logging;
using ZenleNia.Configuration.Strings;

using ObmeDex;

using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace ZenleNia
{
	// Simple implementation of JsonRpc in C#
	public class SimpleJsonRpc : IRestRpc
	{
		public IWebProxy Proxy { get; set; }
		public Uri uri { get; set; }

		private const bool isDebug = true;

		public SimpleJsonRpc(IWebProxy proxy)
		{
			this.Proxy = proxy;
		}

		public async Task<R> Call<R>(List<NameValue> nvc) where R : class
		{
			return await this.Call<R>(nvc, null);
		}

		public async Task<R> Call<R>(List<NameValue> nvc, string path) where R : class
		{
			var response = await Request(nvc, path);
			// Marking each error as handled lets deserialization continue, leaving the failing
			// member unset. Braces in the message are doubled because the logger's calls take
			// format strings, as the {0} calls below show.
			return JsonConvert.DeserializeObject<R>(response, new JsonSerializerSettings
			{
				Error = (s, e) =>
				{
					string msg = e.ErrorContext.Error.Message;
					msg = msg.Replace("{", "{{").Replace("}", "}}");

					Logger.Error("Deserialization error: " + e.CurrentObject.GetType() + "." + e.ErrorContext.Member);
					Logger.Error(msg);
					e.ErrorContext.Handled = true;
				}
			});
		}

		public async Task<string> Request (List<NameValue> nvc)
		{
			return await Request (nvc, null);
		}

		public async Task<string> Request (List<NameValue> nvc, string path)
		{
			var data = nvc.ToPost ();
			Logger.Debug ("Request data length: {0}", data.Length);

			// A new HttpClient with the native handler is created on every call and disposed, with
			// its response, when the call returns.
			using var httpClient = new HttpClient(new KickbackNativeMessageHandler());
			Uri pathuri;
			// The path is joined by plain concatenation with no separator added. A base ending in
			// "/api/" with path "balance" gives ".../api/balance", while a base ending in "/api"
			// gives ".../apibalance".
			if(path != null)
				pathuri = new Uri(uri.AbsoluteUri + path);
			else
				pathuri = uri;

			using var response = await httpClient.PostAsync(pathuri, new StringContent(data, Encoding.UTF8, "application/x-www-form-urlencoded"));
			// A non-success status throws here, before the body is read.
			response.EnsureSuccessStatusCode();
			string responseString = await response.Content.ReadAsStringAsync();
            // An empty body is only logged and is returned unchanged to the caller.
            if (string.IsNullOrEmpty(responseString))
            {
                Logger.Warn("SimpleJsonrpc.Request: responseString was null or empty");
            }
            else
            {
                Logger.Debug("Response length: {0}", responseString.Length);
            }

			return responseString;
		}
	}

}
