/*
 * Plain data holder for one place: an entity identifier, latitude and longitude, address parts,
 * name, phone, fuel brand and a list of amenities, all with public setters and no logic of their
 * own.
 */
namespace ZenleNia
{
    public class Location
    {
        public string EntityID { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string AddressLine { get; set; }

        public string AdminDistrict { get; set; }

        public string CountryRegion { get; set; }

        public string Locality { get; set; }

        public string PostalCode { get; set; }

        public string Confidence { get; set; }

        public string EntityType { get; set; }

        public string Name { get; set; }

        public string Phone { get; set; }

        public string FuelBrand { get; set; }

        public string[] Amenities { get; set; }

        public Location()
        {

        }
    }
}
