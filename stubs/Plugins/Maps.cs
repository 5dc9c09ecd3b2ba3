// Stand-in for the Xamarin.Forms.Maps package (not served here): positions, distances and map
// regions with their arithmetic on a spherical earth.
using System;

namespace Xamarin.Forms.Maps
{
	public struct Position
	{
		public Position(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; }
		public double Longitude { get; }
	}

	public struct Distance
	{
		const double MetersPerMile = 1609.344;

		Distance(double meters)
		{
			Meters = meters;
		}

		internal double Meters { get; }

		public static Distance FromMiles(double miles)
		{
			return new Distance(miles * MetersPerMile);
		}
	}

	public class MapSpan
	{
		const double EarthRadiusMeters = 6371000;

		public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
		{
			Center = center;
			LatitudeDegrees = latitudeDegrees;
			LongitudeDegrees = longitudeDegrees;
		}

		public Position Center { get; }
		public double LatitudeDegrees { get; }
		public double LongitudeDegrees { get; }

		/// <summary>
		/// The region reaching the radius from the center each way: the radius is an arc of the
		/// earth, north-south as is and east-west on the smaller circle of the center's latitude.
		/// </summary>
		public static MapSpan FromCenterAndRadius(Position center, Distance radius)
		{
			double latitudeDegrees = 2 * radius.Meters / EarthRadiusMeters * 180 / Math.PI;
			double longitudeDegrees = latitudeDegrees / Math.Cos(center.Latitude * Math.PI / 180);
			return new MapSpan(center, latitudeDegrees, longitudeDegrees);
		}
	}
}
