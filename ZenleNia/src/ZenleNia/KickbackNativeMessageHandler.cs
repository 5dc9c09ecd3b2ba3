using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace ObmeDex
{
	/// <summary>
	/// The message handler SimpleJsonRpc gives each HttpClient it creates. As a native handler
	/// does, a request that can't reach the service fails with a WebException.
	/// </summary>
	public class KickbackNativeMessageHandler : HttpClientHandler
	{
		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			try
			{
				return await base.SendAsync(request, cancellationToken);
			}
			catch (HttpRequestException e)
			{
				throw new WebException(e.Message, e, WebExceptionStatus.ConnectFailure, null);
			}
		}
	}
}
