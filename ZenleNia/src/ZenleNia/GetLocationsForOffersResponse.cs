/*
 * JSON response holder whose "data" array is read into a list of OfferLocation items by
 * Newtonsoft.Json.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZenleNia
{
    public class GetLocationsForOffersResponse
    {
        [JsonProperty("data")]
        public List<OfferLocation> Data;

        public GetLocationsForOffersResponse()
        {
        }
    }
}
