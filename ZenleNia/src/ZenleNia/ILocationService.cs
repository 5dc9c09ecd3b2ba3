/*
 * Asks for location access asynchronously; the bool reports the result.
 */
using System.Threading.Tasks;

namespace ZenleNia
{
	public interface ILocationService
	{
		Task<bool> RequestLocation();
	}
}
