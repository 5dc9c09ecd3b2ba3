/*
 * Color table filled from resource files and read by string key.
 */
using Xamarin.Forms;

namespace ZenleNia.Configuration.Colors
{
    public interface IColorManager
    {
        void AddColorFile(string path, IResourceFile fileHelper);
        Color this[string key] { get; }
        bool ContainsKey(string key);
    }
}
