/*
 * Looks up text by id as a single string, a formatted string or a list. It loads files through
 * IResourceFile, and it can also write the strings out and report how they were used.
 */
namespace ZenleNia.Configuration.Strings
{
    public interface IStringManager
    {
        char? MaskChar { get; set; }
        void AddStringsFile(string path, IResourceFile fileHelper);
        void WriteStrings(string path);
        string this[string key] { get; }
        string String(string id);
        string Format<T>(string id, T arg);
        StringListItem[] StringItemList(string id);
        string[] StringList(string id);
        void OutputStringUsage();
    }
}
