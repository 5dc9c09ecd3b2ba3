/*
 * Reads five settings through the ISettingsManager resolved from the TinyIoC container and copies
 * them into an ApiConfiguration. It then builds the Kickback client on that configuration, with a
 * JSON-RPC transport aimed at the same base URL.
 */
using System;
using TinyIoC;
using ZenleNia.Configuration;
using ZenleNia.Configuration.Model;
using ZenleNia.Configuration.Settings;

namespace ZenleNia
{
	/// <summary>
	/// Builds the service client from the settings; reached as Singleton&lt;NetworkManager&gt;.Instance.
	/// </summary>
	public class NetworkManager
	{
		public ApiConfiguration ApiConfiguration { get; private set; }
		public IKickbackApi KickbackApi { get; private set; }

		public NetworkManager()
		{
			var settings = TinyIoCContainer.Current.Resolve<ISettingsManager>();
			// CompanyId goes through Convert.ToInt32, so a null setting value gives 0 and a
			// non-numeric one throws, failing the constructor.
			ApiConfiguration = new ApiConfiguration
			{
				Url = settings[Setting.api_base].StringValue,
				Username = settings[Setting.kickback_api_name_android].StringValue,
				Password = settings[Setting.kickback_api_password_android].StringValue,
				Program = settings[Setting.program_name].StringValue,
				CompanyId = Convert.ToInt32(settings[Setting.company_id].Value)
			};
			KickbackApi = new KickbackApi(ApiConfiguration)
			{
				RestRpc = new SimpleJsonRpc(null) { uri = new Uri(ApiConfiguration.Url) }
			};
		}
	}
}
