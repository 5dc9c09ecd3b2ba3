/*
 * Lazily creates and caches one T per type argument on the first read of Instance.
 */
namespace ZenleNia
{
	public class Singleton<T>
		where T : new()
	{
		static T _instance;

		public static T Instance {
			get {
				if (Singleton<T>._instance == null) {
					Singleton<T>._instance = new T();
				}
				return Singleton<T>._instance;
			}
		}
	}
}
