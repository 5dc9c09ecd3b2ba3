/*
 * Sends name-value lists and returns either a class-typed result or raw text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenleNia
{
	public interface IRestRpc
	{
		Task<R> Call<R>(List<NameValue> nvc) where R : class;
		Task<string> Request(List<NameValue> nvc);
	}
}
