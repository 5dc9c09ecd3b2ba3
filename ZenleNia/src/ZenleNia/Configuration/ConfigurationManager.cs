using System.IO;

namespace ZenleNia.Configuration
{
    /// <summary>
	/// Configuration manager.
	/// </summary>
    public class ConfigurationManager : IConfigurationManager
    {
		/// <summary>
		/// Gets or sets the string manager.
		/// </summary>
		/// <value>The string manager.</value>
		public Strings.IStringManager StringManager { get; set; }

		/// <summary>
		/// Gets or sets the forms color manager.
		/// </summary>
		/// <value>The forms color manager.</value>
		public Colors.IColorManager FormsColorManager { get; set; }

		/// <summary>
		/// Gets or sets the settings manager.
		/// </summary>
		/// <value>The settings manager.</value>
		public Settings.ISettingsManager SettingsManager { get; set; }

        /// <summary>
        /// Gets or sets the app config.
        /// </summary>
        /// <value>The app config.</value>
        public Model.AppConfiguration AppConfiguration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:ZenleNia.Configuration.ConfigurationManager"/> string config resource were loaded.
        /// </summary>
        /// <value><c>true</c> if string loaded; otherwise, <c>false</c>.</value>
        public bool StringsLoaded => AppConfiguration.StringsFile != null;

        /// <summary>
        /// Reads the configuration.
        /// </summary>
        /// <param name="path">Path.</param>
        public void ReadConfiguration(string path)
        {
            // Replaces any earlier configuration. This must run before StringsLoaded or any
            // Initialize method, since they all dereference AppConfiguration.
            AppConfiguration = ConfigurationHelper.LoadBundledJsonResource<Model.AppConfiguration>(path);
        }

        /// <summary>
        /// Initializes the string manager.
        /// </summary>
        public void InitializeStringManager()
        {
            // An IResourceFile must already be registered in the TinyIoC container; it opens each
            // listed strings file.
            var fileHelper = TinyIoC.TinyIoCContainer.Current.Resolve<IResourceFile>();
            var stringsList = ConfigurationHelper.LoadBundledJsonResource<Model.FilesList>(AppConfiguration.StringsFile);
            // Files are added in list order. A name repeated in any two files throws, so each key
            // must be unique across the whole list.
            foreach (var stringFile in stringsList.Files)
            {
				StringManager.AddStringsFile(stringFile.File, fileHelper);
            }
        }

        /// <summary>
        /// Initializes the color manager.
        /// </summary>
        public void InitializeColorManager()
        {
        }

        /// <summary>
        /// Initializes the forms color manager.
        /// </summary>
        public void InitializeFormsColorManager()
        {
			// FormsColorManager must be set before this runs; the property has no default.
			var fileHelper = TinyIoC.TinyIoCContainer.Current.Resolve<IResourceFile>();
			var colorsList = ConfigurationHelper.LoadBundledJsonResource<Model.FilesList>(AppConfiguration.ColorsFile);
			foreach (var colorFile in colorsList.Files)
			{
				FormsColorManager.AddColorFile(colorFile.File, fileHelper);
			}
        }

		/// <summary>
		/// Initializes the settings manager.
		/// </summary>
		public void InitializeSettingsManager()
        {
			var fileHelper = TinyIoC.TinyIoCContainer.Current.Resolve<IResourceFile>();
			// Settings and UI settings feed one SettingsManager, so a key may appear in only one
			// of the two lists.
			var settingsList = ConfigurationHelper.LoadBundledJsonResource<Model.FilesList>(AppConfiguration.Settings);
			foreach (var settingsFile in settingsList.Files)
			{
				SettingsManager.AddSettingsFile(settingsFile.File, fileHelper);
			}

            // We also have some specific settings for the UI
			var uisettingsList = ConfigurationHelper.LoadBundledJsonResource<Model.FilesList>(AppConfiguration.UiSettings);
			foreach (var settingsFile in uisettingsList.Files)
			{
				SettingsManager.AddSettingsFile(settingsFile.File, fileHelper);
			}
        }
    }
}
