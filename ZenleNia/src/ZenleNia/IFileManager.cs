namespace ZenleNia
{
    public interface IFileManager
    {
        /// <summary>
        /// Reads the bundled text file name.extension from folder.
        /// </summary>
        string ReadText(string name, string extension, string folder);
    }
}
