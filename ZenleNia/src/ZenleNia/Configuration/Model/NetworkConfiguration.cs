/*
 * Network settings holder: proxy details plus two ordered, name-keyed maps of API configurations
 * and URLs, both created empty.
 */
using System.Collections.Generic;

namespace ZenleNia.Configuration.Model
{
	public class NetworkConfiguration
	{
		public ProxyConfiguration ProxyConfiguration { get; set; }

		public ProxyCredentials ProxyCredentials { get; set; }

		public OrderedDictionary<string, ApiConfiguration> ApiConfigurations = new OrderedDictionary<string, ApiConfiguration>();

		public OrderedDictionary<string, string> Urls = new OrderedDictionary<string, string>();
    }
}
