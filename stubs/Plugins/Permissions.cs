// Stand-in for the Plugin.Permissions package (not served here), its cross-platform part: the
// user's answer to a request comes from Stubs.DeviceSettings. The Android part
// (PermissionsImplementation) lives in stubs/Android.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;
using Stubs;

namespace Plugin.Permissions.Abstractions
{
	public enum Permission
	{
		Location
	}

	public enum PermissionStatus
	{
		Denied,
		Granted
	}
}

namespace Plugin.Permissions
{
	public static class CrossPermissions
	{
		public static DevicePermissions Current { get; } = new DevicePermissions();
	}

	public class DevicePermissions
	{
		bool asked;

		public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
		{
			return Task.FromResult(DeviceSettings.LocationPermissionGranted ? PermissionStatus.Granted : PermissionStatus.Denied);
		}

		/// <summary>True once a request was asked and not granted, as Android does.</summary>
		public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
		{
			return Task.FromResult(asked && !DeviceSettings.LocationPermissionGranted);
		}

		public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
		{
			asked = true;
			if (DeviceSettings.GrantLocationPermission)
			{
				DeviceSettings.LocationPermissionGranted = true;
			}
			var results = new Dictionary<Permission, PermissionStatus>();
			foreach (var permission in permissions)
			{
				results[permission] = DeviceSettings.LocationPermissionGranted ? PermissionStatus.Granted : PermissionStatus.Denied;
			}
			return Task.FromResult(results);
		}
	}
}
