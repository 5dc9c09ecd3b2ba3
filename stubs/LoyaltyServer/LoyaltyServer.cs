// Stands in for the loyalty service (not reachable here): answers the app's form posts on 127.0.0.1
// from the data in loyalty.json, keeping changes (enrolments, updates, new cards) while it runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace LoyaltyServer
{
	public class Service : IDisposable
	{
		static readonly string[] NotStored = { "method", "username", "password", "cardnumber" };

		readonly HttpListener listener = new HttpListener();
		readonly JsonObject data;

		Service(string url, string dataFile)
		{
			data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
			listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
			listener.Start();
			Task.Run(Serve);
		}

		JsonArray Cards => data["cards"].AsArray();

		/// <summary>
		/// Listens on url (e.g. http://127.0.0.1:5080) with fresh data from the data file (loyalty.json
		/// beside the program when none is given).
		/// </summary>
		public static Service Start(string url, string dataFile = null)
		{
			return new Service(url, dataFile ?? Path.Combine(AppContext.BaseDirectory, "loyalty.json"));
		}

		public static void Main(string[] args)
		{
			int i = Array.IndexOf(args, "--urls");
			string url = i >= 0 && i + 1 < args.Length ? args[i + 1] : "http://127.0.0.1:5080";
			using (Start(url))
			{
				Console.WriteLine("Loyalty service stand-in listening on " + url);
				Thread.Sleep(Timeout.Infinite);
			}
		}

		public void Dispose()
		{
			listener.Close();
		}

		async Task Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				string body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
				byte[] reply;
				try
				{
					reply = Encoding.UTF8.GetBytes(Answer(ParseForm(body)).ToJsonString());
				}
				catch (Exception e)
				{
					reply = Encoding.UTF8.GetBytes(Reply(4, "Bad request: " + e.Message).ToJsonString());
				}
				context.Response.ContentType = "application/json";
				await context.Response.OutputStream.WriteAsync(reply);
				context.Response.Close();
			}
		}

		/// <summary>
		/// Field names are matched without regard to case; a repeated name keeps its first non-empty value.
		/// </summary>
		static Dictionary<string, string> ParseForm(string body)
		{
			var form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				var parts = pair.Split('=', 2);
				string name = WebUtility.UrlDecode(parts[0]), value = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : "";
				if (!form.TryGetValue(name, out var old) || old == "")
				{
					form[name] = value;
				}
			}
			return form;
		}

		static JsonObject Reply(int status, string message, JsonNode data = null)
		{
			return new JsonObject { ["status"] = status, ["message"] = message, ["data"] = data };
		}

		static JsonObject With(JsonObject reply, string name, JsonNode value)
		{
			reply[name] = value;
			return reply;
		}

		JsonObject Answer(Dictionary<string, string> f)
		{
			var api = data["api"];
			if (f.GetValueOrDefault("username") != (string)api["username"] || f.GetValueOrDefault("password") != (string)api["password"])
			{
				return Reply(4, "Invalid API name or password");
			}

			string method = f.GetValueOrDefault("method");
			var card = Cards.Select(c => c.AsObject()).FirstOrDefault(c => (string)c["CardNumber"] == f.GetValueOrDefault("cardnumber"));
			switch (method)
			{
				case "ValidateCard":
					return card == null ? Reply(1, "Invalid card number") : Reply(0, "Card is valid");
				case "CheckRegistered":
					return card == null ? Reply(1, "Invalid card number") : Enrolled(card) ? Reply(2, "Card is enrolled") : Reply(5, "Card is not enrolled");
				case "VerifyPin":
				case "GetInfo":
					return Refuse(card, f, true) ?? Reply(0, "OK", Info(card));
				case "Update":
					return Refuse(card, f, true, false) ?? Store(card, f, "Account updated");
				case "Register":
					return card == null ? Reply(1, "Invalid card number") : Enrolled(card) ? Reply(2, "Card is already enrolled") : Store(card, f, "Card enrolled");
				case "RegisterAndDispense":
					return RegisterAndDispense(f);
				case "SecurityQuestions":
					return Reply(0, "OK", data["securityQuestions"].DeepClone());
				case "HasActivationCode":
					if (card == null)
					{
						return Reply(1, "Invalid card number");
					}
					return (string)card["ActivationCode"] != ""
						? With(Reply(0, "Card has an activation code"), "isValid", true)
						: With(With(Reply(0, "Card has no activation code"), "isValid", false), "activationCode", (string)card["phone"]);
				case "VerifyActivationCode":
					if (card == null)
					{
						return Reply(1, "Invalid card number");
					}
					return (string)card["ActivationCode"] != "" && (string)card["ActivationCode"] == f.GetValueOrDefault("activationCode")
						? With(Reply(0, "Activation code accepted"), "isValid", true)
						: With(Reply(3, "Invalid activation code"), "isValid", false);
				case "CardFromPhone":
					var owner = Cards.FirstOrDefault(c => HasPhone(c, f.GetValueOrDefault("phone")));
					return owner == null ? Reply(1, "No card is registered to this phone number") : Reply(0, "OK", new JsonObject { ["cardNumber"] = (string)owner["CardNumber"] });
				case "CheckPhoneUsed":
					bool used = Cards.Any(c => Enrolled(c.AsObject()) && HasPhone(c, f.GetValueOrDefault("phoneNumber")));
					return new JsonObject { ["status"] = 0, ["message"] = used ? "Phone number is in use" : "Phone number is free", ["used"] = used };
				case "SendResetPinLink":
					return Refuse(card, f, false) ?? ((string)card["Email"] == "" ? Reply(3, "No e-mail address on file") : Reply(0, "A reset link was sent to " + card["Email"]));
				case "GetBalance":
					return card == null ? Reply(1, "Invalid card number") : Reply(0, "OK", new JsonObject { ["balance"] = ((double)card["balance"]).ToString(CultureInfo.InvariantCulture) });
				case "GetIssues":
					return Refuse(card, f, f.ContainsKey("pin")) ?? Reply(0, "OK", card["transactions"].DeepClone());
				case "GetLocationsInBox":
					return new JsonObject { ["d"] = new JsonObject { ["results"] = new JsonArray(data["locations"].AsArray().Where(l => Inside(l, f)).Select(l => l.DeepClone()).ToArray()) } };
				case "GetCardholderOffersLocationsInBox":
					return Offers(card, f);
				case "GetLocationsForOfferInBox":
					var offer = data["offers"].AsArray().FirstOrDefault(o => (string)o["trigger_id"] == f.GetValueOrDefault("triggerId"));
					return Reply(0, "OK", new JsonArray((offer == null ? new JsonNode[0] : OfferedAt(offer).Where(l => Inside(l, f)).Select(l => l.DeepClone())).ToArray()));
				default:
					return Reply(4, $"The method {method} is not served by this stand-in");
			}
		}

		static bool Enrolled(JsonObject card)
		{
			return (bool)card["enrolled"];
		}

		static bool HasPhone(JsonNode card, string phone)
		{
			string digits = new string((phone ?? "").Where(char.IsDigit).ToArray());
			return digits != "" && new[] { "phone", "mobile" }.Any(k => new string(((string)card[k]).Where(char.IsDigit).ToArray()) == digits);
		}

		/// <summary>
		/// The error reply for an unknown or unenrolled card, a wrong PIN (when checked) or a given last
		/// name or security answer that differs (when checked); null when the caller may go on.
		/// </summary>
		static JsonObject Refuse(JsonObject card, Dictionary<string, string> f, bool checkPin, bool checkAnswers = true)
		{
			if (card == null)
			{
				return Reply(1, "Invalid card number");
			}
			if (!Enrolled(card))
			{
				return Reply(5, "Card is not enrolled");
			}
			if (checkPin && f.GetValueOrDefault("pin") != (string)card["PIN"])
			{
				return Reply(3, "Invalid PIN");
			}
			foreach (var name in checkAnswers ? new[] { "LastName", "security1_answer", "security2_answer" } : new string[0])
			{
				if (!string.IsNullOrEmpty(f.GetValueOrDefault(name)) && !string.Equals(f[name], (string)card[name], StringComparison.OrdinalIgnoreCase))
				{
					return Reply(3, name + " does not match");
				}
			}
			return null;
		}

		/// <summary>
		/// The card holder's text fields, without the PIN.
		/// </summary>
		static JsonObject Info(JsonObject card)
		{
			var info = new JsonObject();
			foreach (var field in card.Where(p => p.Key != "PIN" && p.Value.GetValueKind() == System.Text.Json.JsonValueKind.String))
			{
				info[field.Key] = (string)field.Value;
			}
			return info;
		}

		/// <summary>
		/// Writes the posted fields into the card (under the card's own spelling of each name) and
		/// enrols it.
		/// </summary>
		static JsonObject Store(JsonObject card, Dictionary<string, string> f, string message)
		{
			foreach (var field in f.Where(p => !NotStored.Contains(p.Key, StringComparer.OrdinalIgnoreCase)))
			{
				string name = card.Select(p => p.Key).FirstOrDefault(k => string.Equals(k, field.Key, StringComparison.OrdinalIgnoreCase)) ?? field.Key;
				card[name] = field.Value;
			}
			card["enrolled"] = true;
			return Reply(0, message);
		}

		JsonObject RegisterAndDispense(Dictionary<string, string> f)
		{
			string number = (string)data["nextCardNumber"];
			data["nextCardNumber"] = (long.Parse(number) + 1).ToString(CultureInfo.InvariantCulture);
			var card = data["newCard"].DeepClone().AsObject();
			card["CardNumber"] = number;
			Cards.Add(card);
			return With(Store(card, f, "Card issued"), "cardNumber", number);
		}

		static bool Inside(JsonNode location, Dictionary<string, string> f)
		{
			double Bound(string name) => double.Parse(f[name], CultureInfo.InvariantCulture);
			double latitude = (double)location["Latitude"], longitude = (double)location["Longitude"];
			return latitude <= Bound("northernlat") && latitude >= Bound("southernlat") && longitude >= Bound("westernlong") && longitude <= Bound("easternlong");
		}

		IEnumerable<JsonNode> OfferedAt(JsonNode offer)
		{
			var ids = offer["location_ids"].AsArray().Select(id => (string)id).ToList();
			return data["locations"].AsArray().Where(l => ids.Contains((string)l["EntityID"]));
		}

		/// <summary>
		/// The offers with a location inside the box, each with all its locations as offered_at
		/// [{name: location}], plus the special offers when the card holder takes tobacco offers.
		/// </summary>
		JsonObject Offers(JsonObject card, Dictionary<string, string> f)
		{
			var offers = new JsonArray();
			foreach (var offer in data["offers"].AsArray().Where(o => OfferedAt(o).Any(l => Inside(l, f))))
			{
				var reply = offer.DeepClone().AsObject();
				reply.Remove("location_ids");
				reply["offered_at"] = new JsonArray(OfferedAt(offer).Select(l => (JsonNode)new JsonObject { [(string)l["Name"]] = l.DeepClone() }).ToArray());
				reply["locations"] = OfferedAt(offer).Count();
				offers.Add(reply);
			}
			var answer = Reply(0, "OK", offers);
			return (string)card?["tobacco_offers"] == "1" ? With(answer, "specialOffers", data["specialOffers"].DeepClone()) : answer;
		}
	}
}
