namespace ZenleNia.Configuration.Model
{
	/// <summary>
	/// App configuration.
	/// </summary>
    public class AppConfiguration
    {
		/// <summary>
		/// Gets or sets the strings file.
		/// </summary>
		/// <value>The strings file.</value>
		public string StringsFile { get; set; }

		/// <summary>
		/// Gets or sets the colors file.
		/// </summary>
		/// <value>The colors file.</value>
		public string ColorsFile { get; set; }

		/// <summary>
		/// Gets or sets the UI settings.
		/// </summary>
		/// <value>The UI settings.</value>
		public string UiSettings { get; set; }

		/// <summary>
		/// Gets or sets the settings.
		/// </summary>
		/// <value>The settings.</value>
		public string Settings { get; set; }
    }

	/// <summary>
	/// File entry.
	/// </summary>
	public class FileEntry
	{
		/// <summary>
		/// Gets or sets the file.
		/// </summary>
		/// <value>The file.</value>
		public string File { get; set; }
	}

	/// <summary>
	/// Files list.
	/// </summary>
	public class FilesList
	{
		/// <summary>
		/// Gets or sets the files.
		/// </summary>
		/// <value>The files.</value>
		public FileEntry[] Files { get; set; }
	}
}
