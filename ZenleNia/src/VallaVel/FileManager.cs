using System.IO;
using ZenleNia;

namespace VallaVel
{
    /// <summary>
    /// Reads the text of the asset folder/name.ext.
    /// </summary>
    public class FileManager : IFileManager
    {
        public string ReadText(string name, string ext, string folder)
        {
            using (var reader = new StreamReader(Android.App.Application.Context.Assets.Open(folder + "/" + name + "." + ext)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
