using System.Net.Http;

namespace ObmeDex
{
	/// <summary>
	/// The message handler SimpleJsonRpc gives each HttpClient it creates.
	/// </summary>
	public class KickbackNativeMessageHandler : HttpClientHandler
	{
	}
}
