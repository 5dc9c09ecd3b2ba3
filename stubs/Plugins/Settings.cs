// Stand-in for the Xam.Plugins.Settings package (not served here): values are kept in
// settings.json in the device's local storage folder (Stubs.DeviceSettings.LocalStorage).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Plugin.Settings.Abstractions;
using Stubs;

namespace Plugin.Settings.Abstractions
{
	/// <summary>
	/// Only int values are handled here; the plugin's ISettings also handles other types and a file
	/// name, and has Remove, Clear and Contains.
	/// </summary>
	public interface ISettings
	{
		int GetValueOrDefault(string key, int defaultValue);
		void AddOrUpdateValue(string key, int value);
	}
}

namespace Plugin.Settings
{
	public static class CrossSettings
	{
		public static ISettings Current { get; } = new FileSettings();
	}

	class FileSettings : ISettings
	{
		static string FilePath { get { return Path.Combine(DeviceSettings.LocalStorage, "settings.json"); } }

		static Dictionary<string, string> Read()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
		}

		public int GetValueOrDefault(string key, int defaultValue)
		{
			return Read().TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public void AddOrUpdateValue(string key, int value)
		{
			var values = Read();
			values[key] = value.ToString(CultureInfo.InvariantCulture);
			Directory.CreateDirectory(DeviceSettings.LocalStorage);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
	}
}
