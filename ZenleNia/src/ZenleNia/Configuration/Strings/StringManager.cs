using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ZenleNia.Configuration.Strings
{
    /// <summary>
    /// A string manager for things like page headings, descriptions, titles, etc
    /// </summary>
    public class StringManager : IStringManager
    {
        /// <summary>
        /// Gets or sets the string data.
        /// </summary>
        /// <value>The string data.</value>
        public OrderedDictionary<string, StringItem> StringData { get; set; } = new OrderedDictionary<string, StringItem>();

        /// <summary>
        /// Gets or sets the string lists data.
        /// </summary>
        /// <value>The string lists data.</value>
        public OrderedDictionary<string, StringList> StringListsData { get; set; } = new OrderedDictionary<string, StringList>();

        /// <summary>
        /// When set, every found string comes back as this character repeated to the value's
        /// length, e.g. '*' turns "Hello" into "*****".
        /// </summary>
        public char? MaskChar { get; set; }

        /// <summary>
        /// Adds a string file based upon a path and an IResourceFile class.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="fileHelper">File helper.</param>
        public void AddStringsFile(string path, IResourceFile fileHelper)
        {
            using (Stream file = fileHelper.Read(path))
            {
                var document = XElement.Load(file);
                var strings = document.Elements("string");
                foreach (XElement xString in strings)
                {
                    // A <string> without a name attribute throws here, since the absent attribute
                    // gives null.
                    string name = xString.Attribute("name").Value;
                    string value = xString.Value;
                    // Keys are unique across every file added to this manager. A repeat throws,
                    // leaving the file's earlier entries in place.
                    if (StringData.ContainsKey(name))
                    {
                        throw new ApplicationException("StringManager already contains a key for " + name);
                    }
                    StringData.Add(name, new StringItem(name, value));
                }

                var stringArrays = document.Elements("string-array");
                foreach (XElement xStringArray in stringArrays)
                {
                    string name = xStringArray.Attribute("name").Value;
                    if (StringListsData.ContainsKey(name))
                    {
                        throw new ApplicationException("StringManager already contains a list key for " + name);
                    }
                    var stringItemList = new StringList();
                    var items = xStringArray.Elements("item");
                    foreach (XElement xItem in items)
                    {
                        // Item names are optional and may be null; item values may repeat.
                        string xItemname = xItem.Attribute("name")?.Value;
                        string xItemValue = xItem.Value;
                        stringItemList.Add(new StringListItem
                        {
                            Name = xItemname,
                            Value = xItemValue
                        });
                    }
                    StringListsData.Add(name, stringItemList);
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="T:ZenleNia.Configuration.Strings.StringManager"/> with the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        public string this[string key]
        {
            get
            {
                return String(key);
            }
        }

		/// <summary>
		/// Gets a string value based upon it's id.
		/// </summary>
		/// <returns>The value as a string.</returns>
		/// <param name="id">Identifier.</param>
		public string String(string id)
        {
            StringItem item;
            if (StringData.TryGetValue(id, out item))
            {
                // Counts lookups for OutputStringUsage.
                item.Used++;
                // The mask length is taken before the escape replacement, so it\'s masks to five
                // characters, not four.
                if (MaskChar != null)
                    return new string((char)MaskChar, item.Value.Length);

                // Turns the two characters \' into a plain apostrophe: it\'s becomes it's.
                return item.Value.Replace("\\'", "'");
            }
            // A missing id is logged and yields null instead of throwing.
            System.Console.WriteLine("String resrouce not found " + id);
            return null;
        }

        public string Format<T>(string id, T arg)
        {
            return StringUtils.FormatWith(String(id), arg);
        }

        /// <summary>
        /// Gets a string list for the key specified.
        /// </summary>
        /// <returns>The list.</returns>
        /// <param name="id">Identifier.</param>
        public StringListItem[] StringItemList(string id)
        {
            StringList stringList;
            if (StringListsData.TryGetValue(id, out stringList))
            {
                stringList.Used++;
                // Returns a new array on each call, but the StringListItem objects inside are
                // shared with the stored list.
                return stringList.ToArray();
            }
            return null;
        }

        public string[] StringList(string id)
        {
            StringListItem[] sli = StringItemList(id);
            // Keeps the null for an unknown id instead of returning an empty array.
            if (sli == null)
                return null;
            return sli.Select(x => x.Value).ToArray();
        }

        public void WriteStrings(string path)
        {
        }

        public void OutputStringUsage()
        {
            System.Console.WriteLine("String Id,Usage Count,Value");
            // One comma-separated line per string, most-used first; strings never looked up show
            // 0.
            foreach(var item in StringData.Values.OrderByDescending(x=>x.Used)) {
                System.Console.WriteLine($"{ item.Key},{item.Used},{item.Value}");

            }
        }

    }


    public class StringList : List<StringListItem>
    {
        public int Used {get; set;}
    }
}
