/*
 * Tests the configuration managers against XML resource files kept in the shared TestApp.Files.
 * One test follows ConfigurationManager from a JSON list of list files to filled string, color and
 * settings managers. The others test each manager's parsing rules on a single fragment. The
 * constructor runs TestApp.Init before every test. Load always reuses the name file.xml, so adding
 * that file a second time is how duplicate names are tested.
 */
using System;
using TinyIoC;
using Xunit;
using ZenleNia;
using ZenleNia.Configuration;
using ZenleNia.Configuration.Colors;
using ZenleNia.Configuration.Settings;
using ZenleNia.Configuration.Strings;

namespace Tests
{
    public class ConfigurationTests
    {
        public ConfigurationTests()
        {
            TestApp.Init();
        }

        /// <summary>
        /// Wraps the fragment in a resources root, stores it as file.xml, builds a fresh manager
        /// and lets the caller choose which add method reads the file; each call overwrites the
        /// fragment from the previous call.
        /// </summary>
        static T Load<T>(string xml, Action<T, string, IResourceFile> add) where T : new()
        {
            TestApp.Files["file.xml"] = "<resources>" + xml + "</resources>";
            var manager = new T();
            add(manager, "file.xml", TestApp.Files);
            return manager;
        }

        [Fact]
        public void ConfigurationManagerFillsTheManagersFromTheListedFiles()
        {
            // Four list files each name one XML file, and only ui.xml is written in this test; the
            // main_banner_fullscreen flag checked last comes from it through the UiSettings entry,
            // and it lands in the same SettingsManager as the Settings list.
            TestApp.Files["configuration.json"] = "{\"StringsFile\":\"strings.json\",\"ColorsFile\":\"colors.json\",\"Settings\":\"settings.json\",\"UiSettings\":\"ui.json\"}";
            TestApp.Files["strings.json"] = "{\"Files\":[{\"File\":\"strings.xml\"}]}";
            TestApp.Files["colors.json"] = "{\"Files\":[{\"File\":\"colors.xml\"}]}";
            TestApp.Files["settings.json"] = "{\"Files\":[{\"File\":\"settings.xml\"}]}";
            TestApp.Files["ui.json"] = "{\"Files\":[{\"File\":\"ui.xml\"}]}";
            TestApp.Files["ui.xml"] = "<resources><bool name=\"main_banner_fullscreen\">true</bool></resources>";
            var manager = new ConfigurationManager { StringManager = new StringManager(), FormsColorManager = new FormsColorManager(), SettingsManager = new SettingsManager() };

            // ReadConfiguration goes first because the three Initialize calls take no file
            // argument and can only act on what it read.
            manager.ReadConfiguration("configuration.json");
            manager.InitializeStringManager();
            manager.InitializeFormsColorManager();
            manager.InitializeSettingsManager();

            Assert.True(manager.StringsLoaded);
            Assert.Equal("points", manager.StringManager["profile_transaction_points"]);
            Assert.True(manager.FormsColorManager.ContainsKey("transaction_table_row_textcolor"));
            Assert.Equal("test", manager.SettingsManager["program_name"].StringValue);
            Assert.True(manager.SettingsManager["main_banner_fullscreen"].BoolValue);
        }

        [Fact]
        public void StringManagerUnescapesMasksListsAndRefusesDuplicates()
        {
            // The C# text \\' puts a backslash and an apostrophe in the XML, and a plain
            // apostrophe is expected back; the second item has no name attribute, so its Name is
            // expected to be null.
            var strings = Load<StringManager>("<string name=\"a\">it\\'s</string><string name=\"f\">{count} left</string>" +
                "<string-array name=\"l\"><item name=\"x\">one</item><item>two</item></string-array>", (m, p, f) => m.AddStringsFile(p, f));

            Assert.Equal("it's", strings["a"]);
            // {count} is filled from the anonymous object's property of the same name, so 3 gives
            // "3 left".
            Assert.Equal("3 left", strings.Format("f", new { count = 3 }));
            Assert.Null(strings["missing"]);
            Assert.Equal(new[] { "one", "two" }, strings.StringList("l"));
            Assert.Equal("x", strings.StringItemList("l")[0].Name);
            Assert.Null(strings.StringItemList("l")[1].Name);
            strings.MaskChar = '*';
            Assert.Equal("*****", strings["a"]);
            // file.xml still holds the names a, f and l that were just added, so reading it again
            // must throw rather than overwrite them.
            Assert.Throws<ApplicationException>(() => strings.AddStringsFile("file.xml", TestApp.Files));
        }

        [Fact]
        public void ColorManagerReadsTheHexFormsAndRefusesOthers()
        {
            var colors = Load<FormsColorManager>("<color name=\"short\">#F00</color><color name=\"rgb\">#00FF00</color><color name=\"argb\">#800000FF</color>",
                (m, p, f) => m.AddColorFile(p, f));

            // #F00 is the three-digit form: F stands for FF, which is 255, and that is 1 as a
            // 0-to-1 component; the last argument is the number of decimal places compared.
            Assert.Equal(1, colors["short"].R, 3);
            Assert.Equal(1, colors["rgb"].G, 3);
            // #800000FF puts alpha first: 0x80 is 128, so A is 128/255, about 0.502, and the last
            // byte 0xFF gives B = 1.
            Assert.Equal(128 / 255.0, colors["argb"].A, 3);
            Assert.Equal(1, colors["argb"].B, 3);
            // Unlike the StringManager indexer, which gives null for an unknown name, a missing
            // color throws.
            Assert.Throws<ArgumentException>(() => colors["missing"]);
            Assert.Throws<ApplicationException>(() => colors.AddColorFile("file.xml", TestApp.Files));
            // A value without the leading #, the four-digit length and a blank value must each
            // fail; ThrowsAny accepts any exception type, and each Load starts a new manager, so
            // earlier names play no part.
            foreach (var bad in new[] { "FF0000", "#FF00", " " })
            {
                Assert.ThrowsAny<Exception>(() => Load<FormsColorManager>($"<color name=\"c\">{bad}</color>", (m, p, f) => m.AddColorFile(p, f)));
            }
        }

        [Fact]
        public void SettingsManagerKeepsEachKindAndOneKeySpace()
        {
            var settings = Load<SettingsManager>("<string name=\"s\">text</string><integer name=\"i\">5</integer><bool name=\"b\">TRUE</bool>",
                (m, p, f) => m.AddSettingsFile(p, f));

            Assert.Equal("text", settings["s"].StringValue);
            Assert.Equal(5, settings["i"].IntValue);
            // An integer setting also reads as a bool, and 5 gives true; TRUE in capitals is read
            // as true as well.
            Assert.True(settings["i"].BoolValue);
            Assert.True(settings["b"].BoolValue);
            // A string setting is not converted to int even when asked, so its kind is kept with
            // the value.
            Assert.Throws<InvalidCastException>(() => settings["s"].IntValue);
            Assert.Throws<ArgumentException>(() => settings["missing"]);
            // All kinds share one key space: a string and a bool with the same name k in one file
            // are a duplicate.
            Assert.Throws<ApplicationException>(() => Load<SettingsManager>("<string name=\"k\">1</string><bool name=\"k\">true</bool>", (m, p, f) => m.AddSettingsFile(p, f)));
        }
    }
}
