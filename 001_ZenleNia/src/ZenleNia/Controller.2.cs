using ZenleNia.Logging;

namespace ZenleNia
{
    public class Singleton<T> where T : new()
    {
        Singleton()
        {
        }

        public static T Instance
        {
            get;
            set;
        } = new T();
    }

    public class Controller<T> where T : new()
    {

        protected Controller()
        {
        }

        public static T Instance
        {
            get;
            set;
        } = new T();
    }
}
