/*
 * Same shape as the color manager, except that keys map to SettingItem values loaded from added
 * files.
 */
using ZenleNia.Configuration.Model;

namespace ZenleNia.Configuration.Settings
{
    public interface ISettingsManager
    {
        void AddSettingsFile(string path, IResourceFile fileHelper);
        SettingItem this[string key] { get; }
        bool ContainsKey(string key);
    }
}
