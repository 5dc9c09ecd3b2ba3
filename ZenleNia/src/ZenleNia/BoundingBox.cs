/*
 * Holds a latitude/longitude box and intersects it with another by keeping the tighter bound on
 * each side.
 */
namespace ZenleNia
{
    using System;


    public class BoundingBox
    {
        public double northernlat, southernlat, easternlong, westernlong;

		public BoundingBox Intersection(BoundingBox bb)
		{
			var rtn = new BoundingBox
			{
				westernlong = Math.Max(westernlong, bb.westernlong),
				southernlat = Math.Max(southernlat, bb.southernlat),
				northernlat = Math.Min(northernlat, bb.northernlat),
				easternlong = Math.Min(easternlong, bb.easternlong),
			};

			// If the intersection has no box, null
			if ((rtn.westernlong > rtn.easternlong) || (rtn.southernlat > rtn.northernlat))
			{
				// Boxes that only touch still pass, giving a zero-width box rather than null.
				return null;
			}

			return rtn;
		}
	}
}
