/*
 * Pairs a state's name with its abbreviation; both stay settable after construction.
 */
namespace ZenleNia
{
    public class StateAbbreviation
    {
        public StateAbbreviation(string state, string abbreviation)
        {
            State = state;
            Abbreviation = abbreviation;
        }

        public string State { get; set; }
        public string Abbreviation { get; set; }
    }
}
