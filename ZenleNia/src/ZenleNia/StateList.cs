/*
 * Supplies fixed pairs of region names and two-letter codes. States() builds the list fresh on
 * each call, in three blocks: the 50 US states in alphabetical order, then nine further US entries
 * from American Samoa to the Virgin Islands, then 13 Canadian provinces and territories, 72
 * entries in all.
 */
using System.Collections.Generic;

namespace ZenleNia
{
    /// <summary>
    /// Static and stateless; nothing is cached, so every call to States allocates a new list and
    /// new entries.
    /// </summary>
    public static class StateList
    {
        /// <summary>
        /// Returns a mutable List, and since each call creates it fresh, a caller may sort, filter
        /// or remove entries without affecting any other caller. Positions stay the same across
        /// calls because the order is fixed in the initializer: index 0 is Alabama, index 50 is
        /// American Samoa and index 59 is Alberta.
        /// </summary>
        public static List<StateAbbreviation> States()
        {
            // Each entry passes the display name first and the code second. The list is
            // alphabetical only within each block, so anything that assumes sorted input, such as
            // a binary search by name, fails here. Codes are unique across all 72 entries, so a
            // lookup by code finds at most one match, while a prefix match on "Virgin" hits both
            // Virginia and Virgin Islands.
            return new List<StateAbbreviation>() 
            {
                new StateAbbreviation("Alabama", "AL"),
                new StateAbbreviation("Alaska", "AK"),
                new StateAbbreviation("Arizona", "AZ"),
                new StateAbbreviation("Arkansas", "AR"),
                new StateAbbreviation("California", "CA"),
                new StateAbbreviation("Colorado", "CO"),
                new StateAbbreviation("Connecticut", "CT"),
                new StateAbbreviation("Delaware", "DE"),
                new StateAbbreviation("Florida", "FL"),
                new StateAbbreviation("Georgia", "GA"),
                new StateAbbreviation("Hawaii", "HI"),
                new StateAbbreviation("Idaho", "ID"),
                new StateAbbreviation("Illinois", "IL"),
                new StateAbbreviation("Indiana", "IN"),
                new StateAbbreviation("Iowa", "IA"),
                new StateAbbreviation("Kansas", "KS"),
                new StateAbbreviation("Kentucky", "KY"),
                new StateAbbreviation("Louisiana", "LA"),
                new StateAbbreviation("Maine", "ME"),
                new StateAbbreviation("Maryland", "MD"),
                new StateAbbreviation("Massachusetts", "MA"),
                new StateAbbreviation("Michigan", "MI"),
                new StateAbbreviation("Minnesota", "MN"),
                new StateAbbreviation("Mississippi", "MS"),
                new StateAbbreviation("Missouri", "MO"),
                new StateAbbreviation("Montana", "MT"),
                new StateAbbreviation("Nebraska", "NE"),
                new StateAbbreviation("Nevada", "NV"),
                new StateAbbreviation("New Hampshire", "NH"),
                new StateAbbreviation("New Jersey", "NJ"),
                new StateAbbreviation("New Mexico", "NM"),
                new StateAbbreviation("New York", "NY"),
                new StateAbbreviation("North Carolina", "NC"),
                new StateAbbreviation("North Dakota", "ND"),
                new StateAbbreviation("Ohio", "OH"),
                new StateAbbreviation("Oklahoma", "OK"),
                new StateAbbreviation("Oregon", "OR"),
                new StateAbbreviation("Pennsylvania", "PA"),
                new StateAbbreviation("Rhode Island", "RI"),
                new StateAbbreviation("South Carolina", "SC"),
                new StateAbbreviation("South Dakota", "SD"),
                new StateAbbreviation("Tennessee", "TN"),
                new StateAbbreviation("Texas", "TX"),
                new StateAbbreviation("Utah", "UT"),
                new StateAbbreviation("Vermont", "VT"),
                new StateAbbreviation("Virginia", "VA"),
                new StateAbbreviation("Washington", "WA"),
                new StateAbbreviation("West Virginia", "WV"),
                new StateAbbreviation("Wisconsin", "WI"),
                new StateAbbreviation("Wyoming", "WY"),
                new StateAbbreviation("American Samoa", "AS"),
                new StateAbbreviation("District of Columbia", "DC"),
                new StateAbbreviation("Federated States of Micronesia", "FM"),
                new StateAbbreviation("Guam", "GU"),
                new StateAbbreviation("Marshall Islands", "MH"),
                new StateAbbreviation("Northern Mariana Islands", "MP"),
                new StateAbbreviation("Palau", "PW"),
                new StateAbbreviation("Puerto Rico", "PR"),
                new StateAbbreviation("Virgin Islands", "VI"),
                new StateAbbreviation("Alberta", "AB"),
                new StateAbbreviation("British Columbia", "BC"),
                new StateAbbreviation("Manitoba", "MB"),
                new StateAbbreviation("New Brunswick", "NB"),
                new StateAbbreviation("Newfoundland", "NF"),
                new StateAbbreviation("Northwest Territories", "NT"),
                new StateAbbreviation("Nova Scotia", "NS"),
                new StateAbbreviation("Nunavut", "NU"),
                new StateAbbreviation("Ontario", "ON"),
                new StateAbbreviation("Prince Edward Island", "PE"),
                new StateAbbreviation("Quebec", "QC"),
                new StateAbbreviation("Saskatchewan", "SK"),
                new StateAbbreviation("Yukon", "YT")
            };
        }
    }
}
