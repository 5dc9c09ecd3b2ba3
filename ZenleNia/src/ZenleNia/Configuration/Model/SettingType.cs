/*
 * Kinds of value a setting can hold: boolean, string, integer.
 */
namespace ZenleNia.Configuration.Model
{
    public enum SettingType
    {
        Bool,
        String,
        Integer,
    }
}
