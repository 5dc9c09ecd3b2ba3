/*
 * Builds settings, strings and colours as in-memory XML files, loads each into its manager, and
 * registers those managers on the TinyIoC current container. Fixed date-format, scale and
 * file-reading services are registered alongside them, so code that resolves these interfaces gets
 * test values. Init must run before anything resolves them. InitForms separately starts
 * Xamarin.Forms and keeps one application with an empty ContentPage as its main page. Files is
 * both the store the managers load from and the registered IResourceFile, so its entries stay
 * readable through the container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TinyIoC;
using Xunit;
using ZenleNia;
using ZenleNia.Configuration.Colors;
using ZenleNia.Configuration.Settings;
using ZenleNia.Configuration.Strings;
using ZenleNia.Logging;

// The controllers are process-wide singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Registers the services the core resolves, over settings, strings and colours held in memory.
    /// Singleton&lt;NetworkManager&gt; reads api_base once per process, so the first Init decides it.
    /// </summary>
    public static class TestApp
    {
        /// <summary>
        /// Keys are file names and values are file text; every Init writes the same three keys,
        /// overwriting what an earlier call put there.
        /// </summary>
        public static readonly MemoryFiles Files = new MemoryFiles();

        public static void Init(string apiBase = "http://127.0.0.1:9/")
        {
            // Log output is discarded for the whole process from here on.
            Logger.SimpleLogger = new QuietLogger();
            // apiBase is inserted into the XML unescaped, so it must not contain markup characters
            // such as & or <.
            Files["settings.xml"] = "<resources>" +
                $"<string name=\"api_base\">{apiBase}</string>" +
                "<string name=\"program_name\">test</string>" +
                "<string name=\"kickback_api_name_android\">android-app</string>" +
                "<string name=\"kickback_api_password_android\">android-secret</string>" +
                "<integer name=\"company_id\">1</integer>" +
                "<integer name=\"main_screen_show_points\">1</integer>" +
                "<bool name=\"mrt_location_services\">false</bool>" +
                "<bool name=\"use_custom_default_font\">false</bool>" +
                "</resources>";
            Files["strings.xml"] = "<resources>" +
                "<string name=\"profile_transaction_point\">point</string>" +
                "<string name=\"profile_transaction_points\">points</string>" +
                "<string name=\"special_offers_tobacco_provider\">TobaccoRewards</string>" +
                "<string name=\"special_offers_tobacco_title\">Tobacco rewards</string>" +
                "</resources>";
            Files["colors.xml"] = "<resources><color name=\"transaction_table_row_textcolor\">#000000</color></resources>";

            // Files must already hold the three documents here, since each manager is handed a
            // file name and the Files store to read it from.
            var settings = new SettingsManager();
            settings.AddSettingsFile("settings.xml", Files);
            var strings = new StringManager();
            strings.AddStringsFile("strings.xml", Files);
            var colors = new FormsColorManager();
            colors.AddColorFile("colors.xml", Files);

            // Each instance is registered against its interface on the process-wide container, so
            // later Resolve calls for that interface hand back these same objects.
            var container = TinyIoCContainer.Current;
            container.Register<IResourceFile>(Files);
            container.Register<ISettingsManager>(settings);
            container.Register<IStringManager>(strings);
            container.Register<IColorManager>(colors);
            container.Register<IDateTimeUtil>(new InvariantDateTimeUtil());
            container.Register<IScale>(new UnitScale());
        }

        /// <summary>
        /// Forms on the Android stand-in's platform services, with an application and a main page.
        /// </summary>
        public static void InitForms()
        {
            Xamarin.Forms.Forms.Init(null, null);
            // The application is created only on the first call; later calls keep the existing
            // application and its main page.
            if (Xamarin.Forms.Application.Current == null)
            {
                Xamarin.Forms.Application.Current = new Xamarin.Forms.Application { MainPage = new Xamarin.Forms.ContentPage() };
            }
        }

        /// <summary>
        /// Exists and Read use the same keys, so Read succeeds only for a path Exists reports; for
        /// any other path the indexer throws KeyNotFoundException.
        /// </summary>
        public class MemoryFiles : Dictionary<string, string>, IResourceFile
        {
            public bool Exists(string path) => ContainsKey(path);

            /// <summary>
            /// Each call encodes the current text as UTF-8 into a new stream, so repeated reads
            /// start from the beginning and callers may dispose the stream.
            /// </summary>
            public Stream Read(string path) => new MemoryStream(Encoding.UTF8.GetBytes(this[path]));
        }

        class InvariantDateTimeUtil : IDateTimeUtil
        {
            /// <summary>
            /// For example, 5 March 1990 at 14:07 gives "1990-03-05" here and "14:07" from the
            /// method below.
            /// </summary>
            public string ConvertToDeviceShortDateFormat(DateTime dateTime) => dateTime.ToString("yyyy-MM-dd");

            public string ConvertToDeviceTimeFormat(DateTime dateTime) => dateTime.ToString("HH:mm");
        }

        class UnitScale : IScale
        {
            public double GetScale() => 1;
        }

        class QuietLogger : ISimpleLogger
        {
            /// <summary>
            /// Messages at every level are dropped.
            /// </summary>
            public void WriteLine(SimpleLogLevel logLevel, string message)
            {
            }
        }
    }
}
