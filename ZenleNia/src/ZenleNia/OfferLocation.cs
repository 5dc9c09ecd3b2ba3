namespace ZenleNia
{
    /// <summary>
    /// A place where an offer is offered.
    /// </summary>
    public class OfferLocation
    {
        public string Name { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
