/*
 * Loads settings from XML files read through an IResourceFile and serves them by name. Each file's
 * root holds direct child elements named string, integer and bool, each with a name attribute and
 * the value as text. All files share one dictionary, so a name repeated in any file or across
 * types throws ApplicationException, and entries added before the failure remain. Within a file
 * all strings are read first, then integers, then bools, whatever the document order. Callers use
 * ContainsKey before the indexer, because the indexer throws for an unknown name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using ZenleNia.Configuration.Model;

namespace ZenleNia.Configuration.Settings
{
    public class SettingsManager : ISettingsManager
    {
        /// <summary>
        /// Holds every kind of setting in one map, so the same name cannot be both a string and an
        /// integer.
        /// </summary>
        protected Dictionary<string, SettingItem> SettingsDictionary { get; set; } = new Dictionary<string, SettingItem>();

        /// <summary>
        /// Throws ArgumentException instead of returning null when the name is absent.
        /// </summary>
        public SettingItem this[string key]
        {
            get
            {
                if (!SettingsDictionary.ContainsKey(key))
                {
                    throw new ArgumentException("dictionary doesn't contain key of " + key);
                }
                return SettingsDictionary[key];
            }
        }
		public void AddSettingsFile(string path, IResourceFile fileHelper)
            {
                using (Stream file = fileHelper.Read(path))
                {
                    var document = XElement.Load(file);
                    // Elements reads only direct children of the root, so nested elements are
                    // ignored.
                    var strings = document.Elements("string");
                    foreach (XElement xString in strings)
                    {
                        // An element without a name attribute throws NullReferenceException here.
                        string name = xString.Attribute("name").Value;
                        string value = xString.Value;
                        if (SettingsDictionary.ContainsKey(name))
                        {
                            throw new ApplicationException("SettingsManager already contains a key for " + name);
                        }
                        SettingsDictionary.Add(name, SettingItem.New(name, value));
                    }

                    var ints = document.Elements("integer");
                    foreach (XElement xInt in ints)
                    {
                        string name = xInt.Attribute("name").Value;
                        // Uses the current culture: "42" becomes 42, while "4.2" or an empty
                        // element throws FormatException.
                        var value = int.Parse(xInt.Value);
                        if (SettingsDictionary.ContainsKey(name))
                        {
                            throw new ApplicationException("SettingsManager already contains a key for " + name);
                        }
                        SettingsDictionary.Add(name, SettingItem.New(name, value));
                    }

                    var bools = document.Elements("bool");
                    foreach (XElement xBool in bools)
                    {
                        string name = xBool.Attribute("name").Value;
                        // bool.Parse ignores case and surrounding whitespace, so "True" and "
                        // false " are accepted, but "1" throws FormatException.
                        var value = bool.Parse(xBool.Value);
                        if (SettingsDictionary.ContainsKey(name))
                        {
                            throw new ApplicationException("SettingsManager already contains a key for " + name);
                        }
                        SettingsDictionary.Add(name, SettingItem.New(name, value));
                    }
                }
            }
        public bool ContainsKey(string key)
        {
            return SettingsDictionary.ContainsKey(key);
        }
    }

}
