using System;
using System.IO;
using Xamarin.Forms;
using System.Collections.Generic;
using ZenleNia.Configuration.Model;
using System.Xml.Linq;

namespace ZenleNia.Configuration.Colors
{
    /// <summary>
    /// A Xamarin.Forms color manager.  Colors are loaded from color resource files and accessed by name.
    /// </summary>
    public class FormsColorManager : IColorManager
    {
        /// <summary>
        /// Gets or sets the color dictionary.
        /// </summary>
        /// <value>The color dictionary.</value>
        protected Dictionary<string, FormsHexColor> ColorDictionary { get; set; } = new Dictionary<string, FormsHexColor>();

        /// <summary>
        /// Gets the <see cref="T:ZenleNia.Configuration.Colors.FormsColorManager"/> with the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
		public Color this[string key]
		{
            get
            {
                // A missing name throws rather than returning a default; call ContainsKey first
                // when a colour is optional.
                if (ColorDictionary.ContainsKey(key) == false)
                {
                    throw new ArgumentException("dictionary doesn't contain key of " + key);
                }
				return ColorDictionary[key].color;
            }
		}

        /// <summary>
        /// Adds a colors file at the path and with the file helper specified.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="fileHelper">File helper.</param>
		public void AddColorFile(string path, IResourceFile fileHelper)
		{
			using (Stream file = fileHelper.Read(path))
			{
				// Only direct <color> children of the root are read. Each needs a name attribute,
				// or reading Value on the absent attribute throws.
				var document = XElement.Load(file);
                var xColors = document.Elements("color");
                foreach (XElement xColor in xColors)
                {
                    string name = xColor.Attribute("name").Value;
                    string value = xColor.Value;
                    // Colours added before a duplicate stay in the dictionary when this throws.
                    if (ColorDictionary.ContainsKey(name))
                    {
                        throw new ApplicationException("Coloranager already contains a key for " + name);
                    }
                    // The value is parsed here, so a malformed colour fails the load rather than
                    // the first lookup.
                    ColorDictionary.Add(name, new FormsHexColor(name, value));
                }
			}
		}

		/// <summary>
		/// Determine whether this <see cref="T:ZenleNia.Configuration.Colors.FormsColorManager"/> contains the specified key.
		/// </summary>
		/// <param name="key">Key.</param>
		public bool ContainsKey(string key)
        {
            return ColorDictionary.ContainsKey(key);
        }
    }
}
