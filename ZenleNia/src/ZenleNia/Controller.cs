/*
 * Base for singleton controllers, giving them the Kickback API from the NetworkManager returned by
 * Singleton<NetworkManager>.Instance.
 */
using System.Net.Http;

namespace ZenleNia
{
    public class Controller<T> : Singleton<T> where T : new()
    {
        protected Controller()
        {
        }

        public IKickbackApi Api
        {
            get
            {
                return Singleton<NetworkManager>.Instance.KickbackApi;
            }
        }
    }
}
