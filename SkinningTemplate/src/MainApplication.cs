/*
 * Sets up the app when the process starts. It builds one string, colour and settings manager and
 * registers those same instances twice: inside a ConfigurationManager and under their own
 * interfaces, next to the platform services. It then adds five dashboard tabs to TabManager before
 * calling the base OnCreate. Each tab is given as an id, a title, an icon and a function that
 * builds its fragment from a context, so no fragment is created here. AddHtmlTab builds three of
 * the five tabs.
 */
using System;
using Android.App;
using Android.Runtime;
using VallaVel.Util;
using Xamarin.Forms.Platform.Android;
using ZenleNia;
using ZenleNia.Configuration.Colors;
using ZenleNia.Configuration.Settings;
using ZenleNia.Configuration.Strings;

namespace VallaVel
{
    /// <summary>
    /// Registers the services the app resolves and the dashboard tabs, then starts the app.
    /// </summary>
    [Application]
    public class MainApplication : KickbackApplicationBase
    {
        /// <summary>
        /// Kept for the life of the app: MessagingCenter holds its subscribers weakly.
        /// </summary>
        static FormsNavigation formsNavigation;

        public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            // The three managers are shared by reference, so the ConfigurationManager and anything
            // that resolves IStringManager, IColorManager or ISettingsManager see the same state.
            var strings = new StringManager();
            var colors = new FormsColorManager();
            var settings = new SettingsManager();
            Tiny.Register<IConfigurationManager>(new ZenleNia.Configuration.ConfigurationManager
            {
                StringManager = strings,
                FormsColorManager = colors,
                SettingsManager = settings
            });
            Tiny.Register<IStringManager>(strings);
            Tiny.Register<IColorManager>(colors);
            Tiny.Register<ISettingsManager>(settings);
            Tiny.Register<IResourceFile>(new AssetResourceFile());
            Tiny.Register<IDateTimeUtil>(new DateTimeUtil());
            Tiny.Register<IScale>(new Scale());
            Tiny.Register<IProgressHud>(new ProgressHud());
            Tiny.Register<ILocationService>(new LocationService());
            Tiny.Register<INotificationService>(new NotificationService());
            Tiny.Register<IFileManager>(new FileManager());

            TabManager.AddTabInfo(Resource.Id.profile_tab, GetString(Resource.String.tab_bar_profile_title), Resource.Drawable.profile_tab_icon, context =>
            {
                // The context is cast to DordeBex, so this tab only works when its creator is
                // called with one; IsPhone picks MainView over MainView_Tablet.
                var page = ((DordeBex)context).IsPhone ? (Xamarin.Forms.ContentPage)new MainView() : new MainView_Tablet();
                FormsNavigation.Fragment = page.CreateSupportFragment(context);
                // Only the first tab build creates the FormsNavigation; later builds keep that
                // instance and replace only the static Fragment.
                formsNavigation = formsNavigation ?? new FormsNavigation();
                return FormsNavigation.Fragment;
            });
            TabManager.AddTabInfo(Resource.Id.locations_tab, GetString(Resource.String.tab_bar_locations_title), Resource.Drawable.locations_tab_icon, context => new LocationsFragment());
            AddHtmlTab(Resource.Id.about_tab, Resource.String.tab_bar_about_title, Resource.Drawable.about_tab_icon, Resource.String.about_url, Resource.String.external_about_url, Resource.String.about_banner);
            AddHtmlTab(Resource.Id.contact_tab, Resource.String.tab_bar_contact_title, Resource.Drawable.contact_tab_icon, Resource.String.contact_url, Resource.String.external_contact_url, Resource.String.contact_banner);
            AddHtmlTab(Resource.Id.terms_tab, Resource.String.tab_bar_terms_title, Resource.Drawable.terms_tab_icon, Resource.String.terms_url, Resource.String.external_terms_url, Resource.String.terms_banner);

            // Every registration and tab is in place by the time the base OnCreate runs.
            base.OnCreate();
        }

        /// <summary>
        /// A non-empty external URL wins over the bundled page, as for the enrolment terms.
        /// </summary>
        void AddHtmlTab(int id, int title, int icon, int url, int externalUrl, int banner)
        {
            // The choice is made once, when the tab is added. For example, an empty
            // external_about_url string makes the About tab load about_url with external false.
            bool external = !string.IsNullOrEmpty(GetString(externalUrl));
            // The lambda captures the resource ids and the flag, not the strings; HtmlFragment
            // gets an id either way.
            TabManager.AddTabInfo(id, GetString(title), icon, context => new HtmlFragment(external ? externalUrl : url, banner, external));
        }
    }
}
