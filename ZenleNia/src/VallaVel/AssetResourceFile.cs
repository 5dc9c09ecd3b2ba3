using System.IO;
using System.Linq;
using ZenleNia;

namespace VallaVel
{
    /// <summary>
    /// Resource files are the app's assets, named by their path under Assets.
    /// </summary>
    public class AssetResourceFile : IResourceFile
    {
        public bool Exists(string path)
        {
            return Android.App.Application.Context.Assets.List(Path.GetDirectoryName(path)).Contains(Path.GetFileName(path));
        }

        public Stream Read(string path)
        {
            return Android.App.Application.Context.Assets.Open(path);
        }
    }
}
