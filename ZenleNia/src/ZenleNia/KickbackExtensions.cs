/*
 * Helpers for building form-encoded request bodies, turning map spans into bounding boxes,
 * measuring great-circle distance and computing age. An object's properties go through ToNVC into
 * a NameValue list, AddIfNotNull can extend that list, and ToPost serialises it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using Xamarin.Forms.Maps;

namespace ZenleNia
{
	// some handy KBappwide extension methods
    public static class KickbackExtensions
    {
		public static List<NameValue> ToNVC(this object me)
		{
			// Reads only properties declared on the runtime type itself, not inherited ones; a
			// null property value becomes a null Value, which ToPost later drops.
			return
				me.GetType().GetTypeInfo().DeclaredProperties.Select(pi => new NameValue { Name = pi.Name, Value = pi.GetValue(me, null)?.ToString() })
				.ToList();
		}

		public static bool HasKeyAndValue(this IEnumerable<NameValue> me, string key)
		{
			return me.Any(x => x.Name == key && !String.IsNullOrEmpty(x.Value));
		}

		public static NameValue FromKey(this IEnumerable<NameValue> me, string key)
		{
			// Returns null when no entry has the name; when names repeat, the first entry wins.
			return me.FirstOrDefault(x => x.Name == key);
		}

		public static string ToPost(this List<NameValue> me)
		{
			// Drops only entries whose Value is null, so an empty string still emits "name="; for
			// example a=1 and b="x y" give a=1&b=x+y.
			var nvc =
			me.Where(x => x.Value != null)
				.Select(x => $"{WebUtility.UrlEncode(x.Name)}={WebUtility.UrlEncode(x.Value)}")
				.ToArray();
			return string.Join("&", nvc);
		}

		public static void AddIfNotNull(this List<NameValue> me, string name, string value)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				throw new ArgumentNullException("name");
			}

			// Whitespace-only values are skipped as well as null ones.
			if (!string.IsNullOrWhiteSpace(value))
			{
				me.Add(new NameValue(name, value));
			}
		}

		public static void AddIfNotNull(this List<NameValue> me, NameValue nv)
		{
			// Unlike the other overload, this one does not check the name.
			if (!string.IsNullOrWhiteSpace(nv.Value))
			{
				me.Add(nv);
			}
		}



		public static BoundingBox GetBoundingBox(this MapSpan span)
		{
			if (span == null)
			{
				return null;
			}

			var center = span.Center;
			double deltalat = span.LatitudeDegrees / 2;
			double deltalon = span.LongitudeDegrees / 2;

			// Each side lies half the span from the center, and a longitude past ±180 is wrapped
			// once. For example, center 170 with a 30-degree span gives west 155 and east 185,
			// which wraps to -175, so western ends up greater than eastern. Latitudes are not
			// clamped.
			var westernlong = center.Longitude - deltalon;
			var easternlong = center.Longitude + deltalon;
			var northernlat = center.Latitude + deltalat;
			var southernlat = center.Latitude - deltalat;

			if (westernlong < -180)
			{
				westernlong += 360;
			}
			if (easternlong > 180)
			{
				easternlong -= 360;
			}

			return new BoundingBox { westernlong = westernlong, easternlong = easternlong, northernlat = northernlat, southernlat = southernlat };
		}

		public static double ToRadians(this double degrees)
		{
			return Math.PI / 180 * degrees;
		}

		public static double DistanceTo(this Position me, Position destination)
		{
			// Method to determine distance using haversine formula
			// 2 * Asin(sqrt(pow(sin(dLat / 2), 2) + pow(sin(dLon / 2), 2) *
			//   cos(me_lat) * cos(dest_lat)))
			// Radius of earth in miles:        3960
			// Radius of earth in kilometers:   6371
			var radiusofearth = 3960;
			var dLat = (destination.Latitude - me.Latitude).ToRadians();
			var dLon = (destination.Longitude - me.Longitude).ToRadians();

			var rh = (Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Sin(dLon / 2) * Math.Sin(dLon / 2) * Math.Cos(me.Latitude.ToRadians()) * Math.Cos(destination.Latitude.ToRadians()));

			// Returns miles, because the radius used is 3960.
			var distance = radiusofearth * 2 * Math.Asin(Math.Sqrt(rh));

			return distance;
		}

		public static int GetAge(this DateTime birthDate)
		{
			var now = DateTime.Now;
			int age = now.Year - birthDate.Year;
			// Takes one year off when this year's birthday is still ahead, judged against local
			// time: born on day 10 of month 5 and checked on day 9 of month 5 gives the year
			// difference minus one.
			if (now.Month < birthDate.Month || (now.Month == birthDate.Month && now.Day < birthDate.Day))
				age--;
			return age;
		}

    }


}
