// Stand-in for Google Play services (Xamarin.GooglePlayServices.Maps/Basement, not served here)
// and the Android host's location services: a map that is not drawn but keeps its camera and
// markers and computes the region it shows (Web Mercator, as Google Maps does); the location
// manager and geocoder answer from the device's settings (Stubs.DeviceSettings).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Util;
using Android.Widget;
using Stubs;

namespace Android.Gms.Common
{
	public static class ConnectionResult
	{
		public const int Success = 0;
	}

	/// <summary>The device has Google Play services.</summary>
	public class GoogleApiAvailability : Java.Lang.Object
	{
		public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

		/// <summary>
		/// This stub always reports Success, whereas the real GoogleApiAvailability checks the
		/// Google Play services installed on the device and can return other codes.
		/// </summary>
		public int IsGooglePlayServicesAvailable(Context context)
		{
			return ConnectionResult.Success;
		}

		/// <summary>
		/// In this stub, every code except Success counts as user-resolvable. In the real library,
		/// only some codes do, such as a missing, disabled or outdated Google Play services.
		/// </summary>
		public bool IsUserResolvableError(int errorCode)
		{
			return errorCode != ConnectionResult.Success;
		}

		public string GetErrorString(int errorCode)
		{
			return "Google Play services error " + errorCode;
		}
	}
}

namespace Android.Gms.Maps
{
	public interface IOnMapReadyCallback
	{
		void OnMapReady(GoogleMap googleMap);
	}

	public static class MapsInitializer
	{
		public static int Initialize(Context context)
		{
			return Android.Gms.Common.ConnectionResult.Success;
		}
	}

	public class MapView : FrameLayout
	{
		public MapView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		/// <summary>The map once GetMapAsync was asked for (stand-in only: the device shows it).</summary>
		public GoogleMap Map { get; private set; }

		/// <summary>Hands the view's map to the callback, later on the UI thread.</summary>
		public void GetMapAsync(IOnMapReadyCallback callback)
		{
			Map = Map ?? new GoogleMap(this);
			Host.Post(() => callback.OnMapReady(Map));
		}

		/// <summary>
		/// The lifecycle calls do nothing in this stub. The real MapView needs them forwarded from
		/// its host to create, draw, pause and release its map.
		/// </summary>
		public void OnCreate(Bundle savedInstanceState)
		{
		}

		public void OnResume()
		{
		}

		public void OnPause()
		{
		}

		public void OnSaveInstanceState(Bundle outState)
		{
		}

		public void OnLowMemory()
		{
		}

		public void OnDestroy()
		{
		}
	}

	public class CameraUpdate : Java.Lang.Object
	{
		internal CameraUpdate(CameraPosition position)
		{
			Position = position;
		}

		internal CameraPosition Position { get; }
	}

	public static class CameraUpdateFactory
	{
		public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom)
		{
			return new CameraUpdate(new CameraPosition(latLng, zoom));
		}
	}

	public class Projection : Java.Lang.Object
	{
		internal Projection(VisibleRegion visibleRegion)
		{
			VisibleRegion = visibleRegion;
		}

		public VisibleRegion VisibleRegion { get; }
	}

	public class GoogleMap : Java.Lang.Object
	{
		readonly MapView view;
		int nextMarker;

		internal GoogleMap(MapView view)
		{
			this.view = view;
		}

		public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2);
		/// <summary>The markers on the map (stand-in only: the device shows them).</summary>
		public List<Marker> Markers { get; } = new List<Marker>();

		public event EventHandler<CameraChangeEventArgs> CameraChange;
		public event EventHandler<MarkerClickEventArgs> MarkerClick;
		public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;

		/// <summary>Moves the camera at once; CameraChange follows on the UI thread.</summary>
		public void MoveCamera(CameraUpdate update)
		{
			CameraPosition = update.Position;
			Host.Post(() => CameraChange?.Invoke(this, new CameraChangeEventArgs(CameraPosition)));
		}

		public Marker AddMarker(MarkerOptions options)
		{
			var marker = new Marker(this, "m" + nextMarker++, options);
			Markers.Add(marker);
			return marker;
		}

		/// <summary>
		/// The region the view shows around the camera's target: the world is 256 * 2^zoom dp wide
		/// in the Web Mercator projection, and the view's size is taken in dp.
		/// </summary>
		public Projection Projection
		{
			get
			{
				double world = 256 * Math.Pow(2, CameraPosition.Zoom);
				double halfWidth = (view.Width > 0 ? view.Width : Host.ScreenWidth) / DeviceSettings.Density / 2;
				double halfHeight = (view.Height > 0 ? view.Height : Host.ScreenHeight) / DeviceSettings.Density / 2;
				double latitude = CameraPosition.Target.Latitude * Math.PI / 180;
				double x = (CameraPosition.Target.Longitude + 180) / 360 * world;
				double y = (1 - Math.Log(Math.Tan(latitude) + 1 / Math.Cos(latitude)) / Math.PI) / 2 * world;
				Func<double, double> longitudeAt = px => px / world * 360 - 180;
				Func<double, double> latitudeAt = py => Math.Atan(Math.Sinh(Math.PI * (1 - 2 * py / world))) * 180 / Math.PI;
				var bounds = new LatLngBounds(new LatLng(latitudeAt(y + halfHeight), longitudeAt(x - halfWidth)), new LatLng(latitudeAt(y - halfHeight), longitudeAt(x + halfWidth)));
				return new Projection(new VisibleRegion(bounds));
			}
		}

		public class CameraChangeEventArgs : EventArgs
		{
			public CameraChangeEventArgs(CameraPosition position)
			{
				Position = position;
			}

			public CameraPosition Position { get; }
		}

		public class MarkerClickEventArgs : EventArgs
		{
			public MarkerClickEventArgs(Marker marker)
			{
				Marker = marker;
			}

			public Marker Marker { get; }
			public bool Handled { get; set; }
		}

		public class InfoWindowClickEventArgs : EventArgs
		{
			public InfoWindowClickEventArgs(Marker marker)
			{
				Marker = marker;
			}

			public Marker Marker { get; }
		}
	}
}

namespace Android.Gms.Maps.Model
{
	public class LatLng : Java.Lang.Object
	{
		public LatLng(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; }
		public double Longitude { get; }
	}

	public class LatLngBounds : Java.Lang.Object
	{
		public LatLngBounds(LatLng southwest, LatLng northeast)
		{
			Southwest = southwest;
			Northeast = northeast;
		}

		public LatLng Southwest { get; }
		public LatLng Northeast { get; }
	}

	public class VisibleRegion : Java.Lang.Object
	{
		internal VisibleRegion(LatLngBounds latLngBounds)
		{
			LatLngBounds = latLngBounds;
		}

		public LatLngBounds LatLngBounds { get; }
	}

	public class CameraPosition : Java.Lang.Object
	{
		public CameraPosition(LatLng target, float zoom)
		{
			Target = target;
			Zoom = zoom;
		}

		public LatLng Target { get; }
		public float Zoom { get; }
	}

	public class BitmapDescriptor : Java.Lang.Object
	{
		internal BitmapDescriptor(int resourceId)
		{
			ResourceId = resourceId;
		}

		internal int ResourceId { get; }
	}

	public static class BitmapDescriptorFactory
	{
		public static BitmapDescriptor FromResource(int resourceId)
		{
			return new BitmapDescriptor(resourceId);
		}
	}

	public class MarkerOptions : Java.Lang.Object
	{
		public LatLng Position { get; private set; }
		public string Title { get; private set; }
		public string Snippet { get; private set; }
		public BitmapDescriptor Icon { get; private set; }

		public MarkerOptions SetPosition(LatLng position)
		{
			Position = position;
			return this;
		}

		public MarkerOptions SetTitle(string title)
		{
			Title = title;
			return this;
		}

		public MarkerOptions SetSnippet(string snippet)
		{
			Snippet = snippet;
			return this;
		}

		public MarkerOptions SetIcon(BitmapDescriptor icon)
		{
			Icon = icon;
			return this;
		}
	}

	public class Marker : Java.Lang.Object
	{
		readonly Android.Gms.Maps.GoogleMap map;

		internal Marker(Android.Gms.Maps.GoogleMap map, string id, MarkerOptions options)
		{
			this.map = map;
			Id = id;
			// The icon in options is not kept by this stub's marker, unlike the real Marker, which
			// draws it on the map.
			Position = options.Position;
			Title = options.Title;
			Snippet = options.Snippet;
		}

		public string Id { get; }
		public LatLng Position { get; }
		public string Title { get; }
		public string Snippet { get; }
		public bool IsInfoWindowShown { get; private set; }

		/// <summary>One info window is open at a time.</summary>
		public void ShowInfoWindow()
		{
			map.Markers.ForEach(m => m.IsInfoWindowShown = m == this);
		}

		public void Remove()
		{
			map.Markers.Remove(this);
		}
	}
}

namespace Android.Locations
{
	public enum Availability
	{
		OutOfService = 0,
		TemporarilyUnavailable = 1,
		Available = 2
	}

	public interface ILocationListener
	{
		void OnLocationChanged(Location location);
		void OnProviderDisabled(string provider);
		void OnProviderEnabled(string provider);
		void OnStatusChanged(string provider, Availability status, Bundle extras);
	}

	public class Criteria : Java.Lang.Object
	{
	}

	public class Location : Java.Lang.Object
	{
		public Location(string provider)
		{
			Provider = provider;
		}

		public string Provider { get; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public float Accuracy { get; set; }
	}

	/// <summary>One provider, GPS, usable once the app holds the location permission.</summary>
	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";
		public const string PassiveProvider = "passive";

		readonly List<ILocationListener> listeners = new List<ILocationListener>();

		public string GetBestProvider(Criteria criteria, bool enabledOnly)
		{
			// The criteria and the enabledOnly flag are ignored in this stub. Android picks among
			// its providers by them.
			return DeviceSettings.LocationPermissionGranted ? GpsProvider : null;
		}

		public IList<string> GetProviders(bool enabledOnly)
		{
			return DeviceSettings.LocationPermissionGranted ? new List<string> { GpsProvider } : new List<string>();
		}

		public Location GetLastKnownLocation(string provider)
		{
			return provider == GpsProvider && DeviceSettings.LocationPermissionGranted
				? new Location(GpsProvider) { Latitude = DeviceSettings.Latitude, Longitude = DeviceSettings.Longitude, Accuracy = 10 }
				: null;
		}

		/// <summary>The device stands still: the listener gets one fix, on the UI thread.</summary>
		public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
		{
			// The stub does not honour minTime and minDistance, and it does not check the
			// permission. So without it, or for a provider other than GPS, the listener gets a
			// null location, where Android throws a SecurityException on the request itself.
			listeners.Add(listener);
			Host.Post(() =>
			{
				if (listeners.Contains(listener))
				{
					listener.OnLocationChanged(GetLastKnownLocation(provider));
				}
			});
		}

		public void RemoveUpdates(ILocationListener listener)
		{
			listeners.Remove(listener);
		}
	}

	public class Address : Java.Lang.Object
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public string CountryName { get; set; }
	}

	/// <summary>Knows the places in the device's settings, found by (part of) their name.</summary>
	public class Geocoder : Java.Lang.Object
	{
		public Geocoder(Context context)
		{
		}

		/// <summary>
		/// The bounding box arguments are ignored in this stub, unlike Android, which limits the
		/// results to that box.
		/// </summary>
		public IList<Address> GetFromLocationName(string locationName, int maxResults, double lowerLeftLatitude, double lowerLeftLongitude, double upperRightLatitude, double upperRightLongitude)
		{
			return DeviceSettings.Places
				.Where(p => p.Key.IndexOf(locationName.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
				.Take(maxResults)
				.Select(p => new Address { Latitude = p.Value.Latitude, Longitude = p.Value.Longitude, CountryName = p.Value.Country })
				.ToList();
		}
	}
}
