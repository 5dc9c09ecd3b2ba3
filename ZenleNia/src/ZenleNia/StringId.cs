/*
 * Declares text resource keys as public string constants, so a call site names
 * StringId.settings_title and a misspelt constant name fails to compile where a misspelt literal
 * would not. The class holds no logic and no mutable state. All values are distinct: each repeats
 * its own constant's name, except the two card-number labels opening the Main View group. Keys are
 * grouped by screen under section comments, and many screens carry their own copy of a general
 * key; such copies are separate keys, so their text can differ.
 */
namespace ZenleNia
{
    /// <summary>
    /// A const field is implicitly static and its value is compiled into every place that reads it,
    /// so a changed value reaches code in another assembly only after that assembly is rebuilt;
    /// renaming a constant without changing its value leaves the key itself unchanged.
    /// </summary>
    public class StringId
    {
        /// <summary>
        /// Constants are read through the type name, as in StringId.pin, so an instance created
        /// here gives no access to them.
        /// </summary>
        public StringId()
        {
        }

        // Application
        public const string ApplicationName = "ApplicationName";
        /// <summary>
        /// The global_ keys carry no screen prefix, yet several have twins elsewhere:
        /// global_ok_button and button_ok, global_cancel_button and cancel, global_submit_button
        /// and the submit keys of each screen; each twin is a separate key.
        /// </summary>
        public const string global_back_button = "global_back_button";
		public const string global_submit_button = "global_submit_button";
		public const string global_ok_button = "global_ok_button";
		/// <summary>
		/// The plain and _optional end separators are two separate keys; nothing in this class
		/// decides which one a list uses.
		/// </summary>
		public const string global_comma_list_end_separator = "global_comma_list_end_separator";
		public const string global_comma_list_end_separator_optional = "global_comma_list_end_separator_optional";
		/// <summary>
		/// Network failures have several keys: this short error, the global_network_error pair
		/// below, the unprefixed network_error pair in the General group, and the card_entry and
		/// activation_code connectivity pairs. Changing the text behind one leaves the rest as they
		/// were.
		/// </summary>
		public const string global_network_problem_short_error = "global_network_problem_short_error";
		public const string global_app_link = "global_app_link";
		public const string global_network_error_title = "global_network_error_title";
		public const string global_network_error_message = "global_network_error_message";
		public const string global_contact_menu_title = "global_contact_menu_title";
		public const string global_terms_menu_title = "global_terms_menu_title";
		public const string global_cancel_button = "global_cancel_button";

        // Main View Page
        public const string card_entry_card_number_label_iphone				= "card_entry_card_number_label";
        /// <summary>
        /// Here, unlike elsewhere in the class, name and value differ: the _iphone constant above
        /// yields "card_entry_card_number_label" and this _ipad one yields
        /// "card_entry_card_number_label_swipe". Searching the resources for either constant name
        /// will not find its key. Nothing in this class selects one by device, so that choice rests
        /// with the caller.
        /// </summary>
        public const string card_entry_card_number_label_ipad			    = "card_entry_card_number_label_swipe";
		public const string card_entry_card_number_hint = "card_entry_card_number_hint";
		public const string card_entry_progress_title = "card_entry_progress_title";
		public const string card_entry_progress_message = "card_entry_progress_message";
		/// <summary>
		/// Blank input and wrong length each have their own key, so the two cases can show
		/// different text.
		/// </summary>
		public const string card_entry_blank_card_number_error = "card_entry_blank_card_number_error";
		public const string card_entry_number_lengths_error = "card_entry_number_lengths_error";
		public const string card_entry_success = "card_entry_success";
		public const string card_entry_submit_button = "card_entry_submit_button";
		public const string card_entry_connectivity_error_title = "card_entry_connectivity_error_title";
		public const string card_entry_connectivity_error_message = "card_entry_connectivity_error_message";
		public const string card_entry_checking_card_number = "card_entry_checking_card_number";
		public const string card_entry_swipe_error_title = "card_entry_swipe_error_title";
		public const string card_entry_swipe_error_message = "card_entry_swipe_error_message";
		/// <summary>
		/// The cardless enrollment pair splits the prompt text from its button label, in line with
		/// the _text and _button suffixes used across this group.
		/// </summary>
		public const string card_entry_cardless_enrollment_text = "card_entry_cardless_enrollment_text";
		public const string card_entry_cardless_enrollment_button = "card_entry_cardless_enrollment_button";
		public const string card_entry_forgot_card_text = "card_entry_forgot_card_text";
		public const string card_entry_forgot_card_title = "card_entry_forgot_card_title";
		public const string card_entry_forgot_card_placeholder = "card_entry_forgot_card_placeholder";
		public const string card_entry_forgot_card_progress = "card_entry_forgot_card_progress";
		public const string card_entry_forgot_card_error = "card_entry_forgot_card_error";

		// Login View
		public const string login_last_name_label = "login_last_name_label";
		/// <summary>
		/// Several login keys resemble General entries by name only: login_last_name_label,
		/// login_pin_label, login_your_card_label and login_forgot_pin_link sit beside last_name,
		/// pin, your_card and forgot_pin with different values.
		/// </summary>
		public const string login_progress_title = "login_progress_title";
		public const string login_progress_message = "login_progress_message";
		public const string login_your_card_label = "login_your_card_label";
		public const string login_pin_label = "login_pin_label";
		public const string login_forgot_pin_link = "login_forgot_pin_link";
		public const string login_login_button = "login_login_button";
		/// <summary>
		/// A missing PIN and an invalid PIN use separate error keys.
		/// </summary>
		public const string login_pin_required_error = "login_pin_required_error";
		public const string login_pin_invalid_error = "login_pin_invalid_error";
		public const string login_enter_last_name_error = "login_enter_last_name_error";

		// Profile
		public const string profile_tab_title = "profile_tab_title";
		public const string profile_your_points_banner = "profile_your_points_banner";
		public const string profile_loading_progress_title = "profile_loading_progress_title";
		public const string profile_loading_progress_message = "profile_loading_progress_message";
		/// <summary>
		/// The *_main_button keys and the unprefixed your_points, club_status, game_status,
		/// special_offers and settings keys in General are distinct values, so a button label and a
		/// heading can be worded differently.
		/// </summary>
		public const string profile_your_card_main_button = "profile_your_card_main_button";
        public const string profile_your_points_main_button = "profile_your_points_main_button";
		public const string profile_settings_main_button = "profile_settings_main_button";
		public const string profile_club_status_main_button = "profile_club_status_main_button";
		public const string profile_game_status_main_button = "profile_game_status_main_button";
		public const string profile_special_offers_main_button = "profile_special_offers_main_button";
		public const string profile_logout_button = "profile_logout_button";
		public const string profile_enroll_now_button = "profile_enroll_now_button";
		public const string profile_cancel_button = "profile_cancel_button";
		public const string profile_loading_account_info = "profile_loading_account_info";
		public const string profile_transaction_activity_label = "profile_transaction_activity_label";
        /// <summary>
        /// profile_no_transactions and the General no_transactions are two keys with separate text.
        /// </summary>
        public const string profile_no_transactions = "profile_no_transactions";
		public const string profile_info_heading = "profile_info_heading";
		/// <summary>
		/// Numbered info texts are separate keys; adding a third needs a new constant here.
		/// </summary>
		public const string profile_info_text_1 = "profile_info_text_1";
		public const string profile_info_text_2 = "profile_info_text_2";
		public const string profile_transaction_row_date_label = "profile_transaction_row_date_label";
		public const string profile_transaction_row_time_label = "profile_transaction_row_time_label";
		public const string profile_transaction_row_address_label = "profile_transaction_row_address_label";
		public const string profile_transaction_row_phone_number_label = "profile_transaction_row_phone_number_label";
		/// <summary>
		/// Singular and plural are separate keys and this class does not choose between them, so
		/// the caller decides, for example point for a count of 1 and points for 5.
		/// </summary>
		public const string profile_transaction_point = "profile_transaction_point";
		public const string profile_transaction_points = "profile_transaction_points";

		// Locations
		public const string locations_tab_title = "locations_tab_title";
		/// <summary>
		/// The map and list toggle keys are separate from switch_to_list in the General group; each
		/// resolves on its own.
		/// </summary>
		public const string locations_to_map_button = "locations_to_map_button";
		public const string locations_to_list_button = "locations_to_list_button";
		public const string locations_marker_tap_for_more_info = "locations_marker_tap_for_more_info";
		/// <summary>
		/// A failed retrieval and an empty result use different keys, this one and
		/// locations_not_found.
		/// </summary>
		public const string locations_problem_retrieving_error = "locations_problem_retrieving_error";
		public const string locations_not_found = "locations_not_found";
		/// <summary>
		/// The search hint and search keys have General twins, search_location_hint and search.
		/// </summary>
		public const string locations_search_hint = "locations_search_hint";
		public const string locations_search = "locations_search";
		public const string locations_fuel_brand_label = "locations_fuel_brand_label";
		public const string locations_amenities_label = "locations_amenities_label";

		// Game Status
		public const string game_status_your_game_status_banner = "game_status_your_game_status_banner";
		/// <summary>
		/// game_status_title differs from both game_status and your_game_status in the General
		/// group.
		/// </summary>
		public const string game_status_title = "game_status_title";

		// Personal Info
		public const string personal_info_personal_info_label = "personal_info_personal_info_label";
		/// <summary>
		/// Short field names such as personal_info_first_name stand apart from the *_label keys
		/// further down; both sets exist for the same fields as distinct keys.
		/// </summary>
		public const string personal_info_first_name = "personal_info_first_name";
		public const string personal_info_last_name = "personal_info_last_name";
		public const string personal_info_address = "personal_info_address";
		public const string personal_info_zip = "personal_info_zip";
		public const string personal_info_city = "personal_info_city";
		public const string personal_info_email = "personal_info_email";
		public const string personal_info_phone_number = "personal_info_phone_number";
		public const string personal_info_answer = "personal_info_answer";
		public const string personal_info_plase_enter_your_x_error = "personal_info_plase_enter_your_x_error";
		public const string personal_info_valid_email_error = "personal_info_valid_email_error";
		/// <summary>
		/// Each validation case has its own error key: email format, phone length, age, PIN
		/// validity and PIN mismatch.
		/// </summary>
		public const string personal_info_phone_number_length_error = "personal_info_phone_number_length_error";
		public const string personal_info_age_error = "personal_info_age_error";
		public const string personal_info_enter_valid_pin_error = "personal_info_enter_valid_pin_error";
		public const string personal_info_enter_pin_mismatch_error = "personal_info_enter_pin_mismatch_error";
		public const string personal_info_prefix_label = "personal_info_prefix_label";
		/// <summary>
		/// These labels have unprefixed twins in the General group, such as first_name_label and
		/// pin_number_label; editing one text leaves its twin unchanged.
		/// </summary>
		public const string personal_info_first_name_label = "personal_info_first_name_label";
		public const string personal_info_last_name_label = "personal_info_last_name_label";
		public const string personal_info_your_birthday_label = "personal_info_your_birthday_label";
		public const string personal_info_phone_number_label = "personal_info_phone_number_label";
		public const string personal_info_address_line_1_label = "personal_info_address_line_1_label";
		public const string personal_info_address_line_2_label = "personal_info_address_line_2_label";
		public const string personal_info_zip_label = "personal_info_zip_label";
		public const string personal_info_country_label = "personal_info_country_label";
		public const string personal_info_city_label = "personal_info_city_label";
		public const string personal_info_state_label = "personal_info_state_label";
		/// <summary>
		/// State and province labels, like their placeholders, are separate keys, so each can carry
		/// its own wording.
		/// </summary>
		public const string personal_info_province_label = "personal_info_province_label";
		public const string personal_info_select_first_security_question_label = "personal_info_select_first_security_question_label";
		public const string personal_info_select_second_security_question_label = "personal_info_select_second_security_question_label";
		public const string personal_info_answer_first_security_question_label = "personal_info_answer_first_security_question_label";
		public const string personal_info_answer_second_security_question_label = "personal_info_answer_second_security_question_label";
		public const string personal_info_pin_label = "personal_info_pin_label";
		public const string personal_info_reenter_pin_label = "personal_info_reenter_pin_label";
		public const string personal_info_email_label = "personal_info_email_label";
		public const string personal_info_all_ast_fields_required = "personal_info_all_ast_fields_required";
		public const string personal_info_email_checkbox_label = "personal_info_email_checkbox_label";
		public const string personal_info_phone_number_checkbox_label = "personal_info_phone_number_checkbox_label";
		/// <summary>
		/// Day, month and year placeholders are split, matching the split day, month and year
		/// errors placed after the Activation Code group.
		/// </summary>
		public const string personal_info_day_placeholder = "personal_info_day_placeholder";
		public const string personal_info_month_placeholder = "personal_info_month_placeholder";
		public const string personal_info_year_placeholder = "personal_info_year_placeholder";
		public const string personal_info_state_placeholder = "personal_info_state_placeholder";
		/// <summary>
		/// The rule that the two security questions differ has its own message key.
		/// </summary>
		public const string personal_info_security_questions_must_differ = "personal_info_security_questions_must_differ";
		public const string personal_info_alcohol_opt_in = "personal_info_alcohol_opt_in";
		public const string personal_info_tobacco_opt_in = "personal_info_tobacco_opt_in";

		// Enroll
		public const string enroll_title = "enroll_title";
		public const string enroll_submit_button = "enroll_submit_button";
		/// <summary>
		/// The terms dialog has its own agree and cancel keys, apart from global_cancel_button and
		/// cancel.
		/// </summary>
		public const string enroll_terms_agree_dialog_button = "enroll_terms_agree_dialog_button";
		public const string enroll_terms_cancel_dialog_button = "enroll_terms_cancel_dialog_button";
		public const string enroll_progress_title = "enroll_progress_title";
		public const string enroll_progress_message = "enroll_progress_message";
		public const string enroll_terms_and_conditions = "enroll_terms_and_conditions";
		/// <summary>
		/// The phone-in-use case gets a title and message pair.
		/// </summary>
		public const string enroll_phone_used_error_title = "enroll_phone_used_error_title";
		public const string enroll_phone_used_error_message = "enroll_phone_used_error_message";

		// Settings
		public const string settings_title = "settings_title";
		public const string settings_submit_button = "settings_submit_button";
		public const string settings_loading_progress_title = "settings_loading_progress_title";
		public const string settings_loading_progress_message = "settings_loading_progress_message";
		public const string settings_progress_title = "settings_progress_title";
		public const string settings_progress_message = "settings_progress_message";
		/// <summary>
		/// The contact-us text and its number are split into two keys.
		/// </summary>
		public const string settings_contact_us_to_change_info = "settings_contact_us_to_change_info";
		public const string settings_contact_us_to_change_info_number = "settings_contact_us_to_change_info_number";

		// About
		public const string about_tab_title = "about_tab_title";	
		public const string about_banner = "about_banner";	
		// Contact Us
		public const string contact_tab_title = "contact_tab_title";
		public const string contact_banner = "contact_banner";	
		// Terms & Conditions
		public const string terms_tab_title = "terms_tab_title";
		public const string terms_banner = "terms_banner";	

		// About
		public const string about_info = "about_info";
		/// <summary>
		/// A second About section; its keys differ from about_tab_title and about_banner above, so
		/// both groups coexist without clashing.
		/// </summary>
		public const string about_question = "about_question";
		public const string about_call = "about_call";

		// Others
		public const string web_forgot_pin_title = "web_forgot_pin_title";
		/// <summary>
		/// Titles for web content share the web_ prefix and the _title ending.
		/// </summary>
		public const string web_directions_title = "web_directions_title";
		public const string web_special_offers_title = "web_special_offers_title";
		public const string web_fantasy_football_title = "web_fantasy_football_title";
		public const string web_poker_title = "web_poker_title";

		// Tab Bar
		public const string tab_bar_profile_title = "tab_bar_profile_title";
		/// <summary>
		/// Tab bar titles coexist with the *_tab_title keys of the Profile, Locations, About,
		/// Contact Us and Terms groups; for example tab_bar_profile_title and profile_tab_title are
		/// separate keys.
		/// </summary>
		public const string tab_bar_locations_title = "tab_bar_locations_title";
		public const string tab_bar_about_title = "tab_bar_about_title";
		public const string tab_bar_contact_title = "tab_bar_contact_title";
		public const string tab_bar_terms_title = "tab_bar_terms_title";

		// General
		public const string your_card_title = "your_card_title";
		/// <summary>
		/// The General keys are short and unprefixed, and several have screen-prefixed twins above.
		/// </summary>
		public const string network_error_title = "network_error_title";
		public const string network_error_message = "network_error_message";
		public const string button_ok = "button_ok";
		public const string forgot_pin = "forgot_pin";
		public const string card_hint = "card_hint";
		public const string enter_your_card = "enter_your_card";
		public const string your_card = "your_card";
		public const string pin = "pin";
		public const string last_name = "last_name";
		public const string transaction_activity = "transaction_activity";
		public const string no_transactions = "no_transactions";
		public const string your_points = "your_points";
		public const string club_status = "club_status";
		public const string game_status = "game_status";
		public const string special_offers = "special_offers";
		public const string settings = "settings";
		public const string enroll_now = "enroll_now";
		public const string cancel = "cancel";
		public const string search_location_hint = "search_location_hint";
		public const string search = "search";
		public const string switch_to_list = "switch_to_list";
		public const string your_game_status = "your_game_status";
		public const string date = "date";
		public const string time = "time";
		public const string address = "address";
		public const string phone = "phone";
		public const string personal_info = "personal_info";
		public const string prefix_label = "prefix_label";
		public const string first_name_label = "first_name_label";
		public const string last_name_label = "last_name_label";
		public const string your_birthday_label = "your_birthday_label";
		public const string phone_label = "phone_label";
		public const string address_line_1_label = "address_line_1_label";
		public const string address_line_2_label = "address_line_2_label";
		public const string zip_label = "zip_label";
		public const string country_label = "country_label";
		public const string city_label = "city_label";
		public const string state_label = "state_label";
		public const string province_label = "province_label";
		public const string select_first_security_question_label = "select_first_security_question_label";
		public const string select_second_security_question_label = "select_second_security_question_label";
		public const string answer_first_security_question_label = "answer_first_security_question_label";
		public const string answer_second_security_question_label = "answer_second_security_question_label";
		public const string pin_number_label = "pin_number_label";
		public const string reenter_pin_number_label = "reenter_pin_number_label";
		public const string email_label = "email_label";
		public const string all_ast_fields_required = "all_ast_fields_required";
		public const string settings_message = "settings_message";
		/// <summary>
		/// global_us_states and global_canada_provinces are only keys here; StateList keeps its own
		/// hard-coded names and codes, so text stored under these keys is not linked to it and the
		/// two can drift apart.
		/// </summary>
		public const string global_prefix_values = "global_prefix_values";
		public const string global_months = "global_months";
		public const string global_countries = "global_countries";
		public const string global_us_states = "global_us_states";
		public const string global_canada_provinces = "global_canada_provinces";

		// Virtual Card
		public const string virtual_card_flip_button_text = "virtual_card_flip_button_text";

		// Activation Code View
		public const string activation_code_label = "activation_code_label";
		/// <summary>
		/// The activation code keys repeat the card entry set one for one, from label and hint to
		/// connectivity errors, under their own names, plus an invalid-code message and a cancel
		/// button.
		/// </summary>
		public const string activation_code_hint = "activation_code_hint";
		public const string activation_code_progress_title = "activation_code_progress_title";
		public const string activation_code_progress_message = "activation_code_progress_message";
		public const string blank_activation_code_error = "blank_activation_code_error";
		public const string activation_code_lengths_error = "activation_code_lengths_error";
		public const string activation_code_success = "activation_code_success";
		public const string activation_code_submit_button = "activation_code_submit_button";
		public const string activation_code_connectivity_error_title = "activation_code_connectivity_error_title";
		public const string activation_code_connectivity_error_message = "activation_code_connectivity_error_message";
		public const string checking_activation_code = "checking_activation_code";
		public const string activation_code_invalid_error_message = "activation_code_invalid_error_message";
		public const string activation_code_cancel_button = "activation_code_cancel_button";

		/// <summary>
		/// These Personal Info errors sit outside their section comment but share the
		/// personal_info_ prefix.
		/// </summary>
		public const string personal_info_birthday_error = "personal_info_birthday_error";
		public const string personal_info_state_error = "personal_info_state_error";
		public const string personal_info_day_error = "personal_info_day_error";
		public const string personal_info_month_error = "personal_info_month_error";
		public const string personal_info_year_error = "personal_info_year_error";

		/// <summary>
		/// Payment has only a title key and an enrollment progress key.
		/// </summary>
		public const string payment_title = "payment_title";
		public const string payment_enrollment_progress = "payment_enrollment_progress";

		public const string special_offers_picker_label = "special_offers_picker_label";
		public const string special_offers_picker_title = "special_offers_picker_title";
		public const string special_offers_find_locations = "special_offers_find_locations";
		public const string special_offers_request_location_title = "special_offers_request_location_title";
		/// <summary>
		/// Android and iOS get separate location-request messages; nothing here picks the platform,
		/// so the caller must select the matching constant.
		/// </summary>
		public const string special_offers_request_location_message_android = "special_offers_request_location_message_android";
		public const string special_offers_request_location_message_ios = "special_offers_request_location_message_ios";
		public const string special_offers_request_location_cancel = "special_offers_request_location_cancel";
		/// <summary>
		/// Cancel, settings and dismiss are three separate action keys for the location request.
		/// </summary>
		public const string special_offers_request_location_settings = "special_offers_request_location_settings";
		public const string special_offers_request_location_dismiss = "special_offers_request_location_dismiss";
		public const string special_offers_location_denied_title = "special_offers_location_denied_title";
		public const string special_offers_location_denied_message = "special_offers_location_denied_message";
		public const string special_offers_nearby_stores = "special_offers_nearby_stores";
		/// <summary>
		/// Tobacco offers use a title, subtitle and provider key.
		/// </summary>
		public const string special_offers_tobacco_title = "special_offers_tobacco_title";
		public const string special_offers_tobacco_subtitle = "special_offers_tobacco_subtitle";
		public const string special_offers_tobacco_provider = "special_offers_tobacco_provider";

		/// <summary>
		/// password_reset_message stands alone, with no section comment or prefix group.
		/// </summary>
		public const string password_reset_message = "password_reset_message";
	}
}
