/*
 * Screen identifiers held as constants so every caller uses one spelling. Constants are compiled
 * into each assembly that uses them, so changing a value means rebuilding those assemblies.
 */
namespace VallaVel
{
    public static class Routes
    {
        public const string WEB = "web";
        public const string DASHBOARD = "dashboard";
        public const string CARD_ENTRY = "card_entry";
        public const string LOGIN = "login";
        public const string SETTINGS = "settings";
        public const string CARD = "card";
        public const string ENROLL = "enroll";
        public const string GAME_STATUS = "game_status";
        public const string SECURITY = "security";
        public const string ACTIVATION_CODE = "activation_code";
    }
}
