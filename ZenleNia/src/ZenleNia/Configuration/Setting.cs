/*
 * Setting key names kept as string constants. Each value is spelled exactly like its constant's
 * name, so a key written as text matches the constant used in code. These are compile-time
 * constants, so callers in other assemblies keep the old text until they are rebuilt.
 */
namespace ZenleNia.Configuration
{
    public static class Setting
    {
        /// <summary>
        /// URL keys for in-app pages, followed by the card_lengths key.
        /// </summary>
        public const string about_url = "about_url";
        public const string terms_url = "terms_url";
        public const string popup_terms_url = "popup_terms_url";
        public const string contact_url = "contact_url";
        public const string clubs_url = "clubs_url";
        public const string offers_url = "offers_url";
        public const string fantasy_football_url = "fantasy_football_url";
        public const string poker_url = "poker_url";
        public const string forgot_pin_url = "forgot_pin_url";
        public const string card_lengths = "card_lengths";

        /// <summary>
        /// Name and password key pairs, one pair for each of the ios, kiosk and android suffixes;
        /// the pattern must stay consistent when adding a platform.
        /// </summary>
        public const string kickback_api_name_ios = "kickback_api_name_ios";
        public const string kickback_api_password_ios = "kickback_api_password_ios";
        public const string kickback_api_name_kiosk = "kickback_api_name_kiosk";
        public const string kickback_api_password_kiosk = "kickback_api_password_kiosk";
        public const string kickback_api_name_android = "kickback_api_name_android";
        public const string kickback_api_password_android = "kickback_api_password_android";

        /// <summary>
        /// Program-wide keys for the display name and API base address.
        /// </summary>
        public const string program_name = "program_name";
        public const string api_base = "api_base";

        /// <summary>
        /// External counterparts of the about, contact and terms URL keys above.
        /// </summary>
        public const string external_about_url = "external_about_url";
        public const string external_contact_url = "external_contact_url";
        public const string external_terms_url = "external_terms_url";

        /// <summary>
        /// Main-screen option, then one service key for each of ios and android.
        /// </summary>
        public const string main_screen_show_points = "main_screen_show_points";
        public const string app_center_api_key_ios = "app_center_api_key_ios";
        public const string app_center_api_key_android = "app_center_api_key_android";

        public const string company_id = "company_id";

        /// <summary>
        /// Payment URLs come as a test and prod pair, followed by a redirect key.
        /// </summary>
        public const string test_payment_url = "test_payment_url";
        public const string prod_payment_url = "prod_payment_url";
        public const string mrt_redirect = "mrt_redirect";

        /// <summary>
        /// Enrollment, redirect, location-service and application-identifier keys.
        /// </summary>
        public const string enable_cardless_enrollment = "enable_cardless_enrollment";
        public const string mrt_enrollment_redirect = "mrt_enrollment_redirect";
        public const string mrt_location_services = "mrt_location_services";
        public const string pinpoint_application_id = "pinpoint_application_id";

        /// <summary>
        /// Opt-in switch keys, one for alcohol and one for tobacco.
        /// </summary>
        public const string enable_alcohol_opt_in = "enable_alcohol_opt_in";
        public const string enable_tobacco_opt_in = "enable_tobacco_opt_in";
    }
}
