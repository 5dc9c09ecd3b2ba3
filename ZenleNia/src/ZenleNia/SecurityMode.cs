/*
 * Two security levels; High is zero, so it is the default value.
 */
namespace ZenleNia
{
	public enum SecurityMode
	{
		High,
		Normal
	}
}
