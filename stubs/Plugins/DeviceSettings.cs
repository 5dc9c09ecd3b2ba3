// Stand-in for the device itself (no Android device here): the device's own settings that the
// other stand-ins read. Loaded from stubs/device.json at start (DEVICE_JSON may name another
// file); a test may set any value in code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Stubs
{
	public static class DeviceSettings
	{
		public static double Latitude { get; set; }
		public static double Longitude { get; set; }

		/// <summary>The answer the user gives to a location permission request.</summary>
		public static bool GrantLocationPermission { get; set; }

		/// <summary>
		/// Whether the app holds the location permission now; a granted request sets it and, as on
		/// Android, the app still holds it at its next start (a file in the local storage).
		/// </summary>
		public static bool LocationPermissionGranted
		{
			get { return File.Exists(Path.Combine(LocalStorage, "location-permission")); }
			set
			{
				Directory.CreateDirectory(LocalStorage);
				if (value)
				{
					File.WriteAllText(Path.Combine(LocalStorage, "location-permission"), "granted");
				}
				else
				{
					File.Delete(Path.Combine(LocalStorage, "location-permission"));
				}
			}
		}

		public static int ScreenWidthPixels { get; set; }
		public static int ScreenHeightPixels { get; set; }
		public static double Density { get; set; }

		/// <summary>Smallest width in dp; under 480 is a phone.</summary>
		public static int SmallestWidthDp { get; set; }

		/// <summary>Places the geocoder knows, by name.</summary>
		public static Dictionary<string, (double Latitude, double Longitude, string Country)> Places { get; set; } = new Dictionary<string, (double Latitude, double Longitude, string Country)>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The folder used as the device's local storage.</summary>
		public static string LocalStorage { get; set; } = Path.Combine(Path.GetTempPath(), "stub-device", "local");

		static DeviceSettings()
		{
			string path = Environment.GetEnvironmentVariable("DEVICE_JSON");
			for (var dir = new DirectoryInfo(AppContext.BaseDirectory); path == null && dir != null; dir = dir.Parent)
			{
				string candidate = Path.Combine(dir.FullName, "stubs", "device.json");
				if (File.Exists(candidate))
				{
					path = candidate;
				}
			}
			if (path == null)
			{
				return;
			}

			using (var document = JsonDocument.Parse(File.ReadAllText(path)))
			{
				var root = document.RootElement;
				var position = root.GetProperty("position");
				Latitude = position.GetProperty("latitude").GetDouble();
				Longitude = position.GetProperty("longitude").GetDouble();
				GrantLocationPermission = root.GetProperty("locationPermission").GetString() == "granted";
				var screen = root.GetProperty("screen");
				ScreenWidthPixels = screen.GetProperty("widthPixels").GetInt32();
				ScreenHeightPixels = screen.GetProperty("heightPixels").GetInt32();
				Density = screen.GetProperty("density").GetDouble();
				SmallestWidthDp = screen.GetProperty("smallestWidthDp").GetInt32();
				foreach (var place in root.GetProperty("places").EnumerateObject())
				{
					Places[place.Name] = (place.Value.GetProperty("latitude").GetDouble(), place.Value.GetProperty("longitude").GetDouble(), place.Value.GetProperty("country").GetString());
				}
			}
		}
	}
}
