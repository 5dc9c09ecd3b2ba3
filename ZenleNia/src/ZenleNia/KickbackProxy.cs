/*
 * Implements IWebProxy by sending every destination to the single ProxyUri and never bypassing any
 * host. When no uri is given, GetProxy returns null.
 */
using System;
using System.Net;

namespace ZenleNia
{
	public class KickbackProxy : IWebProxy
	{
		public Uri ProxyUri { get; set; }
		private ICredentials creds;

		public KickbackProxy(string uri=null)
		{
			if (uri != null)
				ProxyUri = new Uri(uri);
		}

		#region IWebProxy implementation

		public ICredentials Credentials {
			get { return creds; }
			set { creds = value; }
		}

		public Uri GetProxy (Uri destination)
		{
			return ProxyUri;
		}

		public bool IsBypassed (Uri host)
		{
			return false;
		}
		
		#endregion
	}
}
