namespace ZenleNia
{
	public enum KickbackStatusCode
	{
		InvalidCard = 1,
		AlreadyEnrolled = 2,
		Success = 0,
		Cancelled = 3,
		FatalError = 4,
		NotEnrolled = 5
	}
}
