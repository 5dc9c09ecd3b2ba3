namespace ZenleNia.Configuration.Model
{
	/// <summary>
	/// Where and as whom the app calls the loyalty service.
	/// </summary>
	public class ApiConfiguration
	{
		public string Url { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }
		public string Program { get; set; }
		public int CompanyId { get; set; }
	}

	public class ProxyConfiguration
	{
	}

	public class ProxyCredentials
	{
	}
}
