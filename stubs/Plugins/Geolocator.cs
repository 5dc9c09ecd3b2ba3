// Stand-in for the Xam.Plugin.Geolocator package (not served here): the device's position is
// the one in Stubs.DeviceSettings.
using System;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;
using Stubs;

namespace Plugin.Geolocator.Abstractions
{
	public class Position
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}
}

namespace Plugin.Geolocator
{
	public static class CrossGeolocator
	{
		public static DeviceGeolocator Current { get; } = new DeviceGeolocator();
	}

	public class DeviceGeolocator
	{
		/// <summary>The device has a location provider and it is switched on.</summary>
		public bool IsGeolocationEnabled { get { return true; } }
		public bool IsGeolocationAvailable { get { return true; } }

		public Task<Position> GetPositionAsync(TimeSpan timeout)
		{
			return Task.FromResult(new Position { Latitude = DeviceSettings.Latitude, Longitude = DeviceSettings.Longitude });
		}
	}
}
