using System.IO;
using Newtonsoft.Json;

namespace ZenleNia.Configuration
{
    public static class ConfigurationHelper
    {
        /// <summary>
        /// Reads the JSON file at path through the registered IResourceFile and deserializes it.
        /// </summary>
        public static T LoadBundledJsonResource<T>(string path)
        {
            var resourceFile = TinyIoC.TinyIoCContainer.Current.Resolve<IResourceFile>();
            using (var reader = new StreamReader(resourceFile.Read(path)))
            {
                return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
            }
        }
    }
}
