/*
 * Path-based resource reader passed to the color, settings and string managers.
 */
namespace ZenleNia
{
	public interface IResourceFile
	{
		bool Exists(string path);
		System.IO.Stream Read(string path);
	}

}
