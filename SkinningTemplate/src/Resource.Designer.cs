#pragma warning disable 1591

namespace VallaVel {
	public partial class Resource {
		public partial class Array {
			// aapt resource value: 0x7f030000
			public const int global_canada_provinces = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int global_countries = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int global_months = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int global_prefix_values = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int global_us_states = 2130903044;
			
			static Array() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Array() {
			}
		}
		public partial class Attribute {
			// aapt resource value: 0x7f040000
			public const int state_errored = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int url = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int url_title = 2130968578;
			
			static Attribute() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Attribute() {
			}
		}
		public partial class Color {
			// aapt resource value: 0x7f060000
			public const int marker_hue = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int popup_terms_button_text_color = 2131099649;
			
			static Color() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Color() {
			}
		}
		public partial class Dimension {
			// aapt resource value: 0x7f070000
			public const int tab_banner_height = 2131165184;
			
			static Dimension() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Dimension() {
			}
		}
		public partial class Drawable {
			// aapt resource value: 0x7f080000
			public const int about_tab_icon = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int contact_tab_icon = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int left_chevron = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int location_pin = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int locations_control_background = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int locations_selected_control_background = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int locations_tab_icon = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int profile_tab_icon = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int spinner_bg = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int square_button_settings = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int square_button_your_card = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int terms_tab_icon = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int virt_card_card_back = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int your_location_pin = 2131230733;
			
			static Drawable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Drawable() {
			}
		}
		public partial class Id {
			// aapt resource value: 0x7f0b0000
			public const int about_tab = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int ActivationCode = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int AddressLine1Input = 2131427330;
			
			// aapt resource value: 0x7f0b0003
			public const int AddressLine2Input = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int alcoholCheckbox = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int alcoholCheckBoxText = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int AlcoholLayout = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int Amenities = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int AnswerFirstSecurityQuestionLabel = 2131427336;
			
			// aapt resource value: 0x7f0b0009
			public const int AnswerSecondSecurityQuestionLabel = 2131427337;
			
			// aapt resource value: 0x7f0b000a
			public const int banner_control = 2131427338;
			
			// aapt resource value: 0x7f0b000b
			public const int banner_view = 2131427339;
			
			// aapt resource value: 0x7f0b000c
			public const int barcode_view = 2131427340;
			
			// aapt resource value: 0x7f0b000d
			public const int BirthdateFields = 2131427341;
			
			// aapt resource value: 0x7f0b000e
			public const int BirthdateLabel = 2131427342;
			
			// aapt resource value: 0x7f0b000f
			public const int ButtonLogin = 2131427343;
			
			// aapt resource value: 0x7f0b0010
			public const int CancelButton = 2131427344;
			
			// aapt resource value: 0x7f0b0011
			public const int CardlessEnrollmentButton = 2131427345;
			
			// aapt resource value: 0x7f0b0012
			public const int CardlessEnrollmentLayout = 2131427346;
			
			// aapt resource value: 0x7f0b0013
			public const int CardNumber = 2131427347;
			
			// aapt resource value: 0x7f0b0014
			public const int CityInput = 2131427348;
			
			// aapt resource value: 0x7f0b0015
			public const int ClearLocationInput = 2131427349;
			
			// aapt resource value: 0x7f0b0016
			public const int ClubStatusButton = 2131427350;
			
			// aapt resource value: 0x7f0b0017
			public const int contact_info_message = 2131427351;
			
			// aapt resource value: 0x7f0b0018
			public const int contact_info_message_number = 2131427352;
			
			// aapt resource value: 0x7f0b0019
			public const int contact_tab = 2131427353;
			
			// aapt resource value: 0x7f0b001a
			public const int CountryEdit = 2131427354;
			
			// aapt resource value: 0x7f0b001b
			public const int DayInput = 2131427355;
			
			// aapt resource value: 0x7f0b001c
			public const int DirectionsButton = 2131427356;
			
			// aapt resource value: 0x7f0b001d
			public const int DoneButton = 2131427357;
			
			// aapt resource value: 0x7f0b001e
			public const int emailCheckbox = 2131427358;
			
			// aapt resource value: 0x7f0b001f
			public const int emailCheckBoxText = 2131427359;
			
			// aapt resource value: 0x7f0b0020
			public const int EmailInput = 2131427360;
			
			// aapt resource value: 0x7f0b0021
			public const int EmailLabel = 2131427361;
			
			// aapt resource value: 0x7f0b0022
			public const int EnrollButton = 2131427362;
			
			// aapt resource value: 0x7f0b0023
			public const int Error = 2131427363;
			
			// aapt resource value: 0x7f0b0024
			public const int ErrorMessage = 2131427364;
			
			// aapt resource value: 0x7f0b0025
			public const int FantasyFootballLink = 2131427365;
			
			// aapt resource value: 0x7f0b0026
			public const int FieldContainer1 = 2131427366;
			
			// aapt resource value: 0x7f0b0027
			public const int FieldContainer2 = 2131427367;
			
			// aapt resource value: 0x7f0b0028
			public const int FirstNameInput = 2131427368;
			
			// aapt resource value: 0x7f0b0029
			public const int FirstQuestionSpinner = 2131427369;
			
			// aapt resource value: 0x7f0b002a
			public const int FirstSecurityQuestionLabel = 2131427370;
			
			// aapt resource value: 0x7f0b002b
			public const int ForgotCard = 2131427371;
			
			// aapt resource value: 0x7f0b002c
			public const int ForgotPin = 2131427372;
			
			// aapt resource value: 0x7f0b002d
			public const int fragmentContainer = 2131427373;
			
			// aapt resource value: 0x7f0b002e
			public const int FuelBrand = 2131427374;
			
			// aapt resource value: 0x7f0b002f
			public const int GameStatusButton = 2131427375;
			
			// aapt resource value: 0x7f0b0030
			public const int LastName = 2131427376;
			
			// aapt resource value: 0x7f0b0031
			public const int LastNameInput = 2131427377;
			
			// aapt resource value: 0x7f0b0032
			public const int LocateMe = 2131427378;
			
			// aapt resource value: 0x7f0b0033
			public const int LocationAddress1 = 2131427379;
			
			// aapt resource value: 0x7f0b0034
			public const int LocationAddress2 = 2131427380;
			
			// aapt resource value: 0x7f0b0035
			public const int LocationAddress3 = 2131427381;
			
			// aapt resource value: 0x7f0b0036
			public const int LocationInput = 2131427382;
			
			// aapt resource value: 0x7f0b0037
			public const int LocationList = 2131427383;
			
			// aapt resource value: 0x7f0b0038
			public const int LocationName = 2131427384;
			
			// aapt resource value: 0x7f0b0039
			public const int locations_tab = 2131427385;
			
			// aapt resource value: 0x7f0b003a
			public const int LogoutButton = 2131427386;
			
			// aapt resource value: 0x7f0b003b
			public const int mainTitle = 2131427387;
			
			// aapt resource value: 0x7f0b003c
			public const int map = 2131427388;
			
			// aapt resource value: 0x7f0b003d
			public const int Message = 2131427389;
			
			// aapt resource value: 0x7f0b003e
			public const int MonthInput = 2131427390;
			
			// aapt resource value: 0x7f0b003f
			public const int NoTransactionLayout = 2131427391;
			
			// aapt resource value: 0x7f0b0040
			public const int OffersButton = 2131427392;
			
			// aapt resource value: 0x7f0b0041
			public const int PersonalInfo1 = 2131427393;
			
			// aapt resource value: 0x7f0b0042
			public const int PersonalInfo2 = 2131427394;
			
			// aapt resource value: 0x7f0b0043
			public const int phoneCheckbox = 2131427395;
			
			// aapt resource value: 0x7f0b0044
			public const int phoneCheckBoxText = 2131427396;
			
			// aapt resource value: 0x7f0b0045
			public const int PhoneInput = 2131427397;
			
			// aapt resource value: 0x7f0b0046
			public const int PhoneLabel = 2131427398;
			
			// aapt resource value: 0x7f0b0047
			public const int PhoneNumber = 2131427399;
			
			// aapt resource value: 0x7f0b0048
			public const int PinLabel = 2131427400;
			
			// aapt resource value: 0x7f0b0049
			public const int PinNumber = 2131427401;
			
			// aapt resource value: 0x7f0b004a
			public const int PinNumberInput = 2131427402;
			
			// aapt resource value: 0x7f0b004b
			public const int Pins = 2131427403;
			
			// aapt resource value: 0x7f0b004c
			public const int pointsLabelBanner = 2131427404;
			
			// aapt resource value: 0x7f0b004d
			public const int PokerLink = 2131427405;
			
			// aapt resource value: 0x7f0b004e
			public const int PrefixInput = 2131427406;
			
			// aapt resource value: 0x7f0b004f
			public const int profile_tab = 2131427407;
			
			// aapt resource value: 0x7f0b0050
			public const int ReenterPinLabel = 2131427408;
			
			// aapt resource value: 0x7f0b0051
			public const int ReEnterPinNumberInput = 2131427409;
			
			// aapt resource value: 0x7f0b0052
			public const int RequiredFieldsText = 2131427410;
			
			// aapt resource value: 0x7f0b0053
			public const int RotateButton = 2131427411;
			
			// aapt resource value: 0x7f0b0054
			public const int SearchButton = 2131427412;
			
			// aapt resource value: 0x7f0b0055
			public const int SecondQuestionSpinner = 2131427413;
			
			// aapt resource value: 0x7f0b0056
			public const int SecondSecurityQuestionAnswerInput = 2131427414;
			
			// aapt resource value: 0x7f0b0057
			public const int SecondSecurityQuestionLabel = 2131427415;
			
			// aapt resource value: 0x7f0b0058
			public const int SecurityQuestionAnswerInput = 2131427416;
			
			// aapt resource value: 0x7f0b0059
			public const int SecurityQuestions = 2131427417;
			
			// aapt resource value: 0x7f0b005a
			public const int SettingsButton = 2131427418;
			
			// aapt resource value: 0x7f0b005b
			public const int SettingsMessageContainer = 2131427419;
			
			// aapt resource value: 0x7f0b005c
			public const int StateInput = 2131427420;
			
			// aapt resource value: 0x7f0b005d
			public const int StateLabel = 2131427421;
			
			// aapt resource value: 0x7f0b005e
			public const int SubmitButton = 2131427422;
			
			// aapt resource value: 0x7f0b005f
			public const int SwitchMapButton = 2131427423;
			
			// aapt resource value: 0x7f0b0060
			public const int tab_icon = 2131427424;
			
			// aapt resource value: 0x7f0b0061
			public const int tabs = 2131427425;
			
			// aapt resource value: 0x7f0b0062
			public const int terms_tab = 2131427426;
			
			// aapt resource value: 0x7f0b0063
			public const int TextContainer = 2131427427;
			
			// aapt resource value: 0x7f0b0064
			public const int title = 2131427428;
			
			// aapt resource value: 0x7f0b0065
			public const int tobaccoCheckbox = 2131427429;
			
			// aapt resource value: 0x7f0b0066
			public const int tobaccoCheckBoxText = 2131427430;
			
			// aapt resource value: 0x7f0b0067
			public const int TobaccoLayout = 2131427431;
			
			// aapt resource value: 0x7f0b0068
			public const int toolbar = 2131427432;
			
			// aapt resource value: 0x7f0b0069
			public const int TotalPoints = 2131427433;
			
			// aapt resource value: 0x7f0b006a
			public const int TransactionAddress = 2131427434;
			
			// aapt resource value: 0x7f0b006b
			public const int TransactionDate = 2131427435;
			
			// aapt resource value: 0x7f0b006c
			public const int TransactionPhone = 2131427436;
			
			// aapt resource value: 0x7f0b006d
			public const int TransactionPoints = 2131427437;
			
			// aapt resource value: 0x7f0b006e
			public const int TransactionTime = 2131427438;
			
			// aapt resource value: 0x7f0b006f
			public const int TransactionTitle = 2131427439;
			
			// aapt resource value: 0x7f0b0070
			public const int webview = 2131427440;
			
			// aapt resource value: 0x7f0b0071
			public const int YearInput = 2131427441;
			
			// aapt resource value: 0x7f0b0072
			public const int YourCardButton = 2131427442;
			
			// aapt resource value: 0x7f0b0073
			public const int ZipInput = 2131427443;
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Id() {
			}
		}
		public partial class Integer {
			// aapt resource value: 0x7f0c0000
			public const int games_banner_font_size_droidphone = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int games_banner_font_size_droidtab = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int games_banner_fullscreen = 2131492866;
			
			// aapt resource value: 0x7f0c0003
			public const int main_banner_fullscreen = 2131492867;
			
			// aapt resource value: 0x7f0c0004
			public const int tab_banner_font_size_droidphone = 2131492868;
			
			// aapt resource value: 0x7f0c0005
			public const int tab_banner_font_size_droidtab = 2131492869;
			
			// aapt resource value: 0x7f0c0006
			public const int tab_banner_fullscreen = 2131492870;
			
			static Integer() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Integer() {
			}
		}
		public partial class Layout {
			// aapt resource value: 0x7f0e0000
			public const int ActivationCodeEntry = 2131623936;
			
			// aapt resource value: 0x7f0e0001
			public const int CardActivity = 2131623937;
			
			// aapt resource value: 0x7f0e0002
			public const int CardEntry = 2131623938;
			
			// aapt resource value: 0x7f0e0003
			public const int Dashboard = 2131623939;
			
			// aapt resource value: 0x7f0e0004
			public const int DecoratedWebActivity = 2131623940;
			
			// aapt resource value: 0x7f0e0005
			public const int FullWebActivity = 2131623941;
			
			// aapt resource value: 0x7f0e0006
			public const int GamesStatus = 2131623942;
			
			// aapt resource value: 0x7f0e0007
			public const int HtmlFragment = 2131623943;
			
			// aapt resource value: 0x7f0e0008
			public const int KickbackTab = 2131623944;
			
			// aapt resource value: 0x7f0e0009
			public const int Locations = 2131623945;
			
			// aapt resource value: 0x7f0e000a
			public const int LocationTableRowView = 2131623946;
			
			// aapt resource value: 0x7f0e000b
			public const int Login = 2131623947;
			
			// aapt resource value: 0x7f0e000c
			public const int MultiLineSpinnerItem = 2131623948;
			
			// aapt resource value: 0x7f0e000d
			public const int MultiLineSpinnerItemNotSelected = 2131623949;
			
			// aapt resource value: 0x7f0e000e
			public const int NoTransactions = 2131623950;
			
			// aapt resource value: 0x7f0e000f
			public const int PersonalInfo = 2131623951;
			
			// aapt resource value: 0x7f0e0010
			public const int Profile = 2131623952;
			
			// aapt resource value: 0x7f0e0011
			public const int ProfileHeader = 2131623953;
			
			// aapt resource value: 0x7f0e0012
			public const int Security = 2131623954;
			
			// aapt resource value: 0x7f0e0013
			public const int SpinnerView = 2131623955;
			
			// aapt resource value: 0x7f0e0014
			public const int TextInputDialog = 2131623956;
			
			// aapt resource value: 0x7f0e0015
			public const int TransactionTableRowView = 2131623957;
			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Layout() {
			}
		}
		public partial class String {
			// aapt resource value: 0x7f120002
			public const int abc_action_bar_home_description = 2131689474;
			
			// aapt resource value: 0x7f120003
			public const int abc_action_bar_up_description = 2131689475;
			
			// aapt resource value: 0x7f120004
			public const int abc_action_menu_overflow_description = 2131689476;
			
			// aapt resource value: 0x7f120005
			public const int abc_action_mode_done = 2131689477;
			
			// aapt resource value: 0x7f120006
			public const int abc_activity_chooser_view_see_all = 2131689478;
			
			// aapt resource value: 0x7f120007
			public const int abc_activitychooserview_choose_application = 2131689479;
			
			// aapt resource value: 0x7f120008
			public const int abc_capital_off = 2131689480;
			
			// aapt resource value: 0x7f120009
			public const int abc_capital_on = 2131689481;
			
			// aapt resource value: 0x7f12000a
			public const int abc_font_family_body_1_material = 2131689482;
			
			// aapt resource value: 0x7f12000b
			public const int abc_font_family_body_2_material = 2131689483;
			
			// aapt resource value: 0x7f12000c
			public const int abc_font_family_button_material = 2131689484;
			
			// aapt resource value: 0x7f12000d
			public const int abc_font_family_caption_material = 2131689485;
			
			// aapt resource value: 0x7f12000e
			public const int abc_font_family_display_1_material = 2131689486;
			
			// aapt resource value: 0x7f12000f
			public const int abc_font_family_display_2_material = 2131689487;
			
			// aapt resource value: 0x7f120010
			public const int abc_font_family_display_3_material = 2131689488;
			
			// aapt resource value: 0x7f120011
			public const int abc_font_family_display_4_material = 2131689489;
			
			// aapt resource value: 0x7f120012
			public const int abc_font_family_headline_material = 2131689490;
			
			// aapt resource value: 0x7f120013
			public const int abc_font_family_menu_material = 2131689491;
			
			// aapt resource value: 0x7f120014
			public const int abc_font_family_subhead_material = 2131689492;
			
			// aapt resource value: 0x7f120015
			public const int abc_font_family_title_material = 2131689493;
			
			// aapt resource value: 0x7f120016
			public const int abc_menu_alt_shortcut_label = 2131689494;
			
			// aapt resource value: 0x7f120017
			public const int abc_menu_ctrl_shortcut_label = 2131689495;
			
			// aapt resource value: 0x7f120018
			public const int abc_menu_delete_shortcut_label = 2131689496;
			
			// aapt resource value: 0x7f120019
			public const int abc_menu_enter_shortcut_label = 2131689497;
			
			// aapt resource value: 0x7f12001a
			public const int abc_menu_function_shortcut_label = 2131689498;
			
			// aapt resource value: 0x7f12001b
			public const int abc_menu_meta_shortcut_label = 2131689499;
			
			// aapt resource value: 0x7f12001c
			public const int abc_menu_shift_shortcut_label = 2131689500;
			
			// aapt resource value: 0x7f12001d
			public const int abc_menu_space_shortcut_label = 2131689501;
			
			// aapt resource value: 0x7f12001e
			public const int abc_menu_sym_shortcut_label = 2131689502;
			
			// aapt resource value: 0x7f12001f
			public const int abc_prepend_shortcut_label = 2131689503;
			
			// aapt resource value: 0x7f120020
			public const int abc_search_hint = 2131689504;
			
			// aapt resource value: 0x7f120021
			public const int abc_searchview_description_clear = 2131689505;
			
			// aapt resource value: 0x7f120022
			public const int abc_searchview_description_query = 2131689506;
			
			// aapt resource value: 0x7f120023
			public const int abc_searchview_description_search = 2131689507;
			
			// aapt resource value: 0x7f120024
			public const int abc_searchview_description_submit = 2131689508;
			
			// aapt resource value: 0x7f120025
			public const int abc_searchview_description_voice = 2131689509;
			
			// aapt resource value: 0x7f120026
			public const int abc_shareactionprovider_share_with = 2131689510;
			
			// aapt resource value: 0x7f120027
			public const int abc_shareactionprovider_share_with_application = 2131689511;
			
			// aapt resource value: 0x7f120028
			public const int abc_toolbar_collapse_description = 2131689512;
			
			// aapt resource value: 0x7f120029
			public const int about_banner = 2131689513;
			
			// aapt resource value: 0x7f12002a
			public const int about_call = 2131689514;
			
			// aapt resource value: 0x7f12002b
			public const int about_info = 2131689515;
			
			// aapt resource value: 0x7f12002c
			public const int about_question = 2131689516;
			
			// aapt resource value: 0x7f12002d
			public const int about_tab_title = 2131689517;
			
			// aapt resource value: 0x7f12002e
			public const int about_url = 2131689518;
			
			// aapt resource value: 0x7f12002f
			public const int activation_code_cancel_button = 2131689519;
			
			// aapt resource value: 0x7f120030
			public const int activation_code_connectivity_error_message = 2131689520;
			
			// aapt resource value: 0x7f120031
			public const int activation_code_connectivity_error_title = 2131689521;
			
			// aapt resource value: 0x7f120032
			public const int activation_code_hint = 2131689522;
			
			// aapt resource value: 0x7f120033
			public const int activation_code_invalid_error_message = 2131689523;
			
			// aapt resource value: 0x7f120034
			public const int activation_code_label = 2131689524;
			
			// aapt resource value: 0x7f120035
			public const int activation_code_lengths_error = 2131689525;
			
			// aapt resource value: 0x7f120036
			public const int activation_code_progress_message = 2131689526;
			
			// aapt resource value: 0x7f120037
			public const int activation_code_progress_title = 2131689527;
			
			// aapt resource value: 0x7f120038
			public const int activation_code_submit_button = 2131689528;
			
			// aapt resource value: 0x7f120039
			public const int activation_code_success = 2131689529;
			
			// aapt resource value: 0x7f12003a
			public const int api_base = 2131689530;
			
			// aapt resource value: 0x7f12003b
			public const int app_center_api_key_android = 2131689531;
			
			// aapt resource value: 0x7f12003c
			public const int app_center_api_key_ios = 2131689532;
			
			// aapt resource value: 0x7f12003d
			public const int appbar_scrolling_view_behavior = 2131689533;
			
			/// <summary>0x7f120000</summary>
			public const int ApplicationName = 2131689472;
			
			// aapt resource value: 0x7f12003e
			public const int banner_font_file_name = 2131689534;
			
			// aapt resource value: 0x7f12003f
			public const int banner_font_name = 2131689535;
			
			// aapt resource value: 0x7f120040
			public const int blank_activation_code_error = 2131689536;
			
			// aapt resource value: 0x7f120041
			public const int bottom_sheet_behavior = 2131689537;
			
			// aapt resource value: 0x7f120042
			public const int card_entry_blank_card_number_error = 2131689538;
			
			// aapt resource value: 0x7f120043
			public const int card_entry_card_number_hint = 2131689539;
			
			// aapt resource value: 0x7f120044
			public const int card_entry_card_number_label = 2131689540;
			
			// aapt resource value: 0x7f120045
			public const int card_entry_card_number_label_swipe = 2131689541;
			
			// aapt resource value: 0x7f120046
			public const int card_entry_cardless_enrollment_button = 2131689542;
			
			// aapt resource value: 0x7f120047
			public const int card_entry_cardless_enrollment_text = 2131689543;
			
			// aapt resource value: 0x7f120048
			public const int card_entry_checking_card_number = 2131689544;
			
			// aapt resource value: 0x7f120049
			public const int card_entry_connectivity_error_message = 2131689545;
			
			// aapt resource value: 0x7f12004a
			public const int card_entry_connectivity_error_title = 2131689546;
			
			// aapt resource value: 0x7f12004b
			public const int card_entry_forgot_card_error = 2131689547;
			
			// aapt resource value: 0x7f12004c
			public const int card_entry_forgot_card_placeholder = 2131689548;
			
			// aapt resource value: 0x7f12004d
			public const int card_entry_forgot_card_progress = 2131689549;
			
			// aapt resource value: 0x7f12004e
			public const int card_entry_forgot_card_text = 2131689550;
			
			// aapt resource value: 0x7f12004f
			public const int card_entry_forgot_card_title = 2131689551;
			
			// aapt resource value: 0x7f120050
			public const int card_entry_number_lengths_error = 2131689552;
			
			// aapt resource value: 0x7f120051
			public const int card_entry_progress_message = 2131689553;
			
			// aapt resource value: 0x7f120052
			public const int card_entry_progress_title = 2131689554;
			
			// aapt resource value: 0x7f120053
			public const int card_entry_submit_button = 2131689555;
			
			// aapt resource value: 0x7f120054
			public const int card_entry_success = 2131689556;
			
			// aapt resource value: 0x7f120055
			public const int card_entry_swipe_error_message = 2131689557;
			
			// aapt resource value: 0x7f120056
			public const int card_entry_swipe_error_title = 2131689558;
			
			// aapt resource value: 0x7f120057
			public const int card_lengths = 2131689559;
			
			// aapt resource value: 0x7f120058
			public const int character_counter_content_description = 2131689560;
			
			// aapt resource value: 0x7f120059
			public const int character_counter_pattern = 2131689561;
			
			// aapt resource value: 0x7f12005a
			public const int checking_activation_code = 2131689562;
			
			// aapt resource value: 0x7f12005b
			public const int clubs_url = 2131689563;
			
			// aapt resource value: 0x7f12005c
			public const int common_google_play_services_enable_button = 2131689564;
			
			// aapt resource value: 0x7f12005d
			public const int common_google_play_services_enable_text = 2131689565;
			
			// aapt resource value: 0x7f12005e
			public const int common_google_play_services_enable_title = 2131689566;
			
			// aapt resource value: 0x7f12005f
			public const int common_google_play_services_install_button = 2131689567;
			
			// aapt resource value: 0x7f120060
			public const int common_google_play_services_install_text = 2131689568;
			
			// aapt resource value: 0x7f120061
			public const int common_google_play_services_install_title = 2131689569;
			
			// aapt resource value: 0x7f120062
			public const int common_google_play_services_notification_channel_name = 2131689570;
			
			// aapt resource value: 0x7f120063
			public const int common_google_play_services_notification_ticker = 2131689571;
			
			// aapt resource value: 0x7f120064
			public const int common_google_play_services_unknown_issue = 2131689572;
			
			// aapt resource value: 0x7f120065
			public const int common_google_play_services_unsupported_text = 2131689573;
			
			// aapt resource value: 0x7f120066
			public const int common_google_play_services_update_button = 2131689574;
			
			// aapt resource value: 0x7f120067
			public const int common_google_play_services_update_text = 2131689575;
			
			// aapt resource value: 0x7f120068
			public const int common_google_play_services_update_title = 2131689576;
			
			// aapt resource value: 0x7f120069
			public const int common_google_play_services_updating_text = 2131689577;
			
			// aapt resource value: 0x7f12006a
			public const int common_google_play_services_wear_update_text = 2131689578;
			
			// aapt resource value: 0x7f12006b
			public const int common_open_on_phone = 2131689579;
			
			// aapt resource value: 0x7f12006c
			public const int common_signin_button_text = 2131689580;
			
			// aapt resource value: 0x7f12006d
			public const int common_signin_button_text_long = 2131689581;
			
			// aapt resource value: 0x7f12006e
			public const int company_id = 2131689582;
			
			// aapt resource value: 0x7f12006f
			public const int contact_banner = 2131689583;
			
			// aapt resource value: 0x7f120070
			public const int contact_tab_title = 2131689584;
			
			// aapt resource value: 0x7f120071
			public const int contact_url = 2131689585;
			
			// aapt resource value: 0x7f120072
			public const int default_font_file_name = 2131689586;
			
			// aapt resource value: 0x7f120073
			public const int default_font_name = 2131689587;
			
			// aapt resource value: 0x7f120074
			public const int default_web_client_id = 2131689588;
			
			// aapt resource value: 0x7f120075
			public const int enroll_phone_used_error_message = 2131689589;
			
			// aapt resource value: 0x7f120076
			public const int enroll_phone_used_error_title = 2131689590;
			
			// aapt resource value: 0x7f120077
			public const int enroll_progress_message = 2131689591;
			
			// aapt resource value: 0x7f120078
			public const int enroll_progress_title = 2131689592;
			
			// aapt resource value: 0x7f120079
			public const int enroll_submit_button = 2131689593;
			
			// aapt resource value: 0x7f12007a
			public const int enroll_terms_agree_dialog_button = 2131689594;
			
			// aapt resource value: 0x7f12007b
			public const int enroll_terms_and_conditions = 2131689595;
			
			// aapt resource value: 0x7f12007c
			public const int enroll_terms_cancel_dialog_button = 2131689596;
			
			// aapt resource value: 0x7f12007d
			public const int enroll_title = 2131689597;
			
			// aapt resource value: 0x7f12007e
			public const int external_about_url = 2131689598;
			
			// aapt resource value: 0x7f12007f
			public const int external_contact_url = 2131689599;
			
			// aapt resource value: 0x7f120080
			public const int external_terms_url = 2131689600;
			
			// aapt resource value: 0x7f120081
			public const int fab_transformation_scrim_behavior = 2131689601;
			
			// aapt resource value: 0x7f120082
			public const int fab_transformation_sheet_behavior = 2131689602;
			
			// aapt resource value: 0x7f120083
			public const int fantasy_football_url = 2131689603;
			
			// aapt resource value: 0x7f120084
			public const int fcm_fallback_notification_channel_label = 2131689604;
			
			// aapt resource value: 0x7f120085
			public const int firebase_database_url = 2131689605;
			
			// aapt resource value: 0x7f120086
			public const int forgot_pin_url = 2131689606;
			
			// aapt resource value: 0x7f120087
			public const int game_status_title = 2131689607;
			
			// aapt resource value: 0x7f120088
			public const int game_status_your_game_status_banner = 2131689608;
			
			// aapt resource value: 0x7f120089
			public const int gcm_defaultSenderId = 2131689609;
			
			// aapt resource value: 0x7f12008a
			public const int global_app_link = 2131689610;
			
			// aapt resource value: 0x7f12008b
			public const int global_back_button = 2131689611;
			
			// aapt resource value: 0x7f12008c
			public const int global_cancel_button = 2131689612;
			
			// aapt resource value: 0x7f12008d
			public const int global_comma_list_end_separator = 2131689613;
			
			// aapt resource value: 0x7f12008e
			public const int global_comma_list_end_separator_optional = 2131689614;
			
			// aapt resource value: 0x7f12008f
			public const int global_contact_menu_title = 2131689615;
			
			// aapt resource value: 0x7f120090
			public const int global_network_error_message = 2131689616;
			
			// aapt resource value: 0x7f120091
			public const int global_network_error_title = 2131689617;
			
			// aapt resource value: 0x7f120092
			public const int global_network_problem_short_error = 2131689618;
			
			// aapt resource value: 0x7f120093
			public const int global_ok_button = 2131689619;
			
			// aapt resource value: 0x7f120094
			public const int global_submit_button = 2131689620;
			
			// aapt resource value: 0x7f120095
			public const int global_terms_menu_title = 2131689621;
			
			// aapt resource value: 0x7f120096
			public const int google_api_key = 2131689622;
			
			// aapt resource value: 0x7f120097
			public const int google_app_id = 2131689623;
			
			// aapt resource value: 0x7f120098
			public const int google_crash_reporting_api_key = 2131689624;
			
			// aapt resource value: 0x7f120099
			public const int google_storage_bucket = 2131689625;
			
			/// <summary>0x7f120001</summary>
			public const int Hello = 2131689473;
			
			// aapt resource value: 0x7f12009a
			public const int hide_bottom_view_on_scroll_behavior = 2131689626;
			
			// aapt resource value: 0x7f12009b
			public const int kickback_api_name_android = 2131689627;
			
			// aapt resource value: 0x7f12009c
			public const int kickback_api_name_ios = 2131689628;
			
			// aapt resource value: 0x7f12009d
			public const int kickback_api_name_kiosk = 2131689629;
			
			// aapt resource value: 0x7f12009e
			public const int kickback_api_password_android = 2131689630;
			
			// aapt resource value: 0x7f12009f
			public const int kickback_api_password_ios = 2131689631;
			
			// aapt resource value: 0x7f1200a0
			public const int kickback_api_password_kiosk = 2131689632;
			
			// aapt resource value: 0x7f1200a1
			public const int library_name = 2131689633;
			
			// aapt resource value: 0x7f1200a2
			public const int locations_amenities_label = 2131689634;
			
			// aapt resource value: 0x7f1200a3
			public const int locations_fuel_brand_label = 2131689635;
			
			// aapt resource value: 0x7f1200a4
			public const int locations_marker_tap_for_more_info = 2131689636;
			
			// aapt resource value: 0x7f1200a5
			public const int locations_not_found = 2131689637;
			
			// aapt resource value: 0x7f1200a6
			public const int locations_problem_retrieving_error = 2131689638;
			
			// aapt resource value: 0x7f1200a7
			public const int locations_search = 2131689639;
			
			// aapt resource value: 0x7f1200a8
			public const int locations_search_hint = 2131689640;
			
			// aapt resource value: 0x7f1200a9
			public const int locations_tab_title = 2131689641;
			
			// aapt resource value: 0x7f1200aa
			public const int locations_to_list_button = 2131689642;
			
			// aapt resource value: 0x7f1200ab
			public const int locations_to_map_button = 2131689643;
			
			// aapt resource value: 0x7f1200ac
			public const int login_enter_last_name_error = 2131689644;
			
			// aapt resource value: 0x7f1200ad
			public const int login_forgot_pin_link = 2131689645;
			
			// aapt resource value: 0x7f1200ae
			public const int login_last_name_label = 2131689646;
			
			// aapt resource value: 0x7f1200af
			public const int login_login_button = 2131689647;
			
			// aapt resource value: 0x7f1200b0
			public const int login_pin_invalid_error = 2131689648;
			
			// aapt resource value: 0x7f1200b1
			public const int login_pin_label = 2131689649;
			
			// aapt resource value: 0x7f1200b2
			public const int login_pin_required_error = 2131689650;
			
			// aapt resource value: 0x7f1200b3
			public const int login_progress_message = 2131689651;
			
			// aapt resource value: 0x7f1200b4
			public const int login_progress_title = 2131689652;
			
			// aapt resource value: 0x7f1200b5
			public const int login_your_card_label = 2131689653;
			
			// aapt resource value: 0x7f1200b6
			public const int mr_button_content_description = 2131689654;
			
			// aapt resource value: 0x7f1200b7
			public const int mr_cast_button_connected = 2131689655;
			
			// aapt resource value: 0x7f1200b8
			public const int mr_cast_button_connecting = 2131689656;
			
			// aapt resource value: 0x7f1200b9
			public const int mr_cast_button_disconnected = 2131689657;
			
			// aapt resource value: 0x7f1200ba
			public const int mr_cast_dialog_title_view_placeholder = 2131689658;
			
			// aapt resource value: 0x7f1200bb
			public const int mr_chooser_searching = 2131689659;
			
			// aapt resource value: 0x7f1200bc
			public const int mr_chooser_title = 2131689660;
			
			// aapt resource value: 0x7f1200bd
			public const int mr_controller_album_art = 2131689661;
			
			// aapt resource value: 0x7f1200be
			public const int mr_controller_casting_screen = 2131689662;
			
			// aapt resource value: 0x7f1200bf
			public const int mr_controller_close_description = 2131689663;
			
			// aapt resource value: 0x7f1200c0
			public const int mr_controller_collapse_group = 2131689664;
			
			// aapt resource value: 0x7f1200c1
			public const int mr_controller_disconnect = 2131689665;
			
			// aapt resource value: 0x7f1200c2
			public const int mr_controller_expand_group = 2131689666;
			
			// aapt resource value: 0x7f1200c3
			public const int mr_controller_no_info_available = 2131689667;
			
			// aapt resource value: 0x7f1200c4
			public const int mr_controller_no_media_selected = 2131689668;
			
			// aapt resource value: 0x7f1200c5
			public const int mr_controller_pause = 2131689669;
			
			// aapt resource value: 0x7f1200c6
			public const int mr_controller_play = 2131689670;
			
			// aapt resource value: 0x7f1200c7
			public const int mr_controller_stop = 2131689671;
			
			// aapt resource value: 0x7f1200c8
			public const int mr_controller_stop_casting = 2131689672;
			
			// aapt resource value: 0x7f1200c9
			public const int mr_controller_volume_slider = 2131689673;
			
			// aapt resource value: 0x7f1200ca
			public const int mr_dialog_device_header = 2131689674;
			
			// aapt resource value: 0x7f1200cb
			public const int mr_dialog_route_header = 2131689675;
			
			// aapt resource value: 0x7f1200cc
			public const int mr_system_route_name = 2131689676;
			
			// aapt resource value: 0x7f1200cd
			public const int mr_user_route_category_name = 2131689677;
			
			// aapt resource value: 0x7f1200ce
			public const int mtrl_chip_close_icon_content_description = 2131689678;
			
			// aapt resource value: 0x7f1200cf
			public const int network_error_message = 2131689679;
			
			// aapt resource value: 0x7f1200d0
			public const int network_error_title = 2131689680;
			
			// aapt resource value: 0x7f1200d1
			public const int offers_url = 2131689681;
			
			// aapt resource value: 0x7f1200d2
			public const int password_reset_message = 2131689682;
			
			// aapt resource value: 0x7f1200d3
			public const int password_toggle_content_description = 2131689683;
			
			// aapt resource value: 0x7f1200d4
			public const int path_password_eye = 2131689684;
			
			// aapt resource value: 0x7f1200d5
			public const int path_password_eye_mask_strike_through = 2131689685;
			
			// aapt resource value: 0x7f1200d6
			public const int path_password_eye_mask_visible = 2131689686;
			
			// aapt resource value: 0x7f1200d7
			public const int path_password_strike_through = 2131689687;
			
			// aapt resource value: 0x7f1200d8
			public const int payment_enrollment_progress = 2131689688;
			
			// aapt resource value: 0x7f1200d9
			public const int payment_title = 2131689689;
			
			// aapt resource value: 0x7f1200da
			public const int personal_info_address = 2131689690;
			
			// aapt resource value: 0x7f1200db
			public const int personal_info_address_line_1_label = 2131689691;
			
			// aapt resource value: 0x7f1200dc
			public const int personal_info_address_line_2_label = 2131689692;
			
			// aapt resource value: 0x7f1200dd
			public const int personal_info_age_error = 2131689693;
			
			// aapt resource value: 0x7f1200de
			public const int personal_info_alcohol_opt_in = 2131689694;
			
			// aapt resource value: 0x7f1200df
			public const int personal_info_all_ast_fields_required = 2131689695;
			
			// aapt resource value: 0x7f1200e0
			public const int personal_info_answer = 2131689696;
			
			// aapt resource value: 0x7f1200e1
			public const int personal_info_answer_first_security_question_label = 2131689697;
			
			// aapt resource value: 0x7f1200e2
			public const int personal_info_answer_second_security_question_label = 2131689698;
			
			// aapt resource value: 0x7f1200e3
			public const int personal_info_birthday_error = 2131689699;
			
			// aapt resource value: 0x7f1200e4
			public const int personal_info_city = 2131689700;
			
			// aapt resource value: 0x7f1200e5
			public const int personal_info_city_label = 2131689701;
			
			// aapt resource value: 0x7f1200e6
			public const int personal_info_country_label = 2131689702;
			
			// aapt resource value: 0x7f1200e7
			public const int personal_info_day_error = 2131689703;
			
			// aapt resource value: 0x7f1200e8
			public const int personal_info_day_placeholder = 2131689704;
			
			// aapt resource value: 0x7f1200e9
			public const int personal_info_email = 2131689705;
			
			// aapt resource value: 0x7f1200ea
			public const int personal_info_email_checkbox_label = 2131689706;
			
			// aapt resource value: 0x7f1200eb
			public const int personal_info_email_label = 2131689707;
			
			// aapt resource value: 0x7f1200ec
			public const int personal_info_enter_pin_mismatch_error = 2131689708;
			
			// aapt resource value: 0x7f1200ed
			public const int personal_info_enter_valid_pin_error = 2131689709;
			
			// aapt resource value: 0x7f1200ee
			public const int personal_info_first_name = 2131689710;
			
			// aapt resource value: 0x7f1200ef
			public const int personal_info_first_name_label = 2131689711;
			
			// aapt resource value: 0x7f1200f0
			public const int personal_info_last_name = 2131689712;
			
			// aapt resource value: 0x7f1200f1
			public const int personal_info_last_name_label = 2131689713;
			
			// aapt resource value: 0x7f1200f2
			public const int personal_info_month_error = 2131689714;
			
			// aapt resource value: 0x7f1200f3
			public const int personal_info_month_placeholder = 2131689715;
			
			// aapt resource value: 0x7f1200f4
			public const int personal_info_personal_info_label = 2131689716;
			
			// aapt resource value: 0x7f1200f5
			public const int personal_info_phone_number = 2131689717;
			
			// aapt resource value: 0x7f1200f6
			public const int personal_info_phone_number_checkbox_label = 2131689718;
			
			// aapt resource value: 0x7f1200f7
			public const int personal_info_phone_number_label = 2131689719;
			
			// aapt resource value: 0x7f1200f8
			public const int personal_info_phone_number_length_error = 2131689720;
			
			// aapt resource value: 0x7f1200f9
			public const int personal_info_pin_label = 2131689721;
			
			// aapt resource value: 0x7f1200fa
			public const int personal_info_plase_enter_your_x_error = 2131689722;
			
			// aapt resource value: 0x7f1200fb
			public const int personal_info_prefix_label = 2131689723;
			
			// aapt resource value: 0x7f1200fc
			public const int personal_info_province_label = 2131689724;
			
			// aapt resource value: 0x7f1200fd
			public const int personal_info_reenter_pin_label = 2131689725;
			
			// aapt resource value: 0x7f1200fe
			public const int personal_info_security_questions_must_differ = 2131689726;
			
			// aapt resource value: 0x7f1200ff
			public const int personal_info_select_first_security_question_label = 2131689727;
			
			// aapt resource value: 0x7f120100
			public const int personal_info_select_second_security_question_label = 2131689728;
			
			// aapt resource value: 0x7f120101
			public const int personal_info_state_error = 2131689729;
			
			// aapt resource value: 0x7f120102
			public const int personal_info_state_label = 2131689730;
			
			// aapt resource value: 0x7f120103
			public const int personal_info_state_placeholder = 2131689731;
			
			// aapt resource value: 0x7f120104
			public const int personal_info_tobacco_opt_in = 2131689732;
			
			// aapt resource value: 0x7f120105
			public const int personal_info_valid_email_error = 2131689733;
			
			// aapt resource value: 0x7f120106
			public const int personal_info_year_error = 2131689734;
			
			// aapt resource value: 0x7f120107
			public const int personal_info_year_placeholder = 2131689735;
			
			// aapt resource value: 0x7f120108
			public const int personal_info_your_birthday_label = 2131689736;
			
			// aapt resource value: 0x7f120109
			public const int personal_info_zip = 2131689737;
			
			// aapt resource value: 0x7f12010a
			public const int personal_info_zip_label = 2131689738;
			
			// aapt resource value: 0x7f12010b
			public const int pinpoint_application_id = 2131689739;
			
			// aapt resource value: 0x7f12010c
			public const int poker_url = 2131689740;
			
			// aapt resource value: 0x7f12010d
			public const int popup_terms_url = 2131689741;
			
			// aapt resource value: 0x7f12010e
			public const int prod_payment_url = 2131689742;
			
			// aapt resource value: 0x7f12010f
			public const int profile_cancel_button = 2131689743;
			
			// aapt resource value: 0x7f120110
			public const int profile_club_status_main_button = 2131689744;
			
			// aapt resource value: 0x7f120111
			public const int profile_enroll_now_button = 2131689745;
			
			// aapt resource value: 0x7f120112
			public const int profile_game_status_main_button = 2131689746;
			
			// aapt resource value: 0x7f120113
			public const int profile_info_text_1 = 2131689747;
			
			// aapt resource value: 0x7f120114
			public const int profile_loading_account_info = 2131689748;
			
			// aapt resource value: 0x7f120115
			public const int profile_loading_progress_message = 2131689749;
			
			// aapt resource value: 0x7f120116
			public const int profile_loading_progress_title = 2131689750;
			
			// aapt resource value: 0x7f120117
			public const int profile_logout_button = 2131689751;
			
			// aapt resource value: 0x7f120118
			public const int profile_no_transactions = 2131689752;
			
			// aapt resource value: 0x7f120119
			public const int profile_settings_main_button = 2131689753;
			
			// aapt resource value: 0x7f12011a
			public const int profile_special_offers_main_button = 2131689754;
			
			// aapt resource value: 0x7f12011b
			public const int profile_tab_title = 2131689755;
			
			// aapt resource value: 0x7f12011c
			public const int profile_transaction_activity_label = 2131689756;
			
			// aapt resource value: 0x7f12011d
			public const int profile_transaction_point = 2131689757;
			
			// aapt resource value: 0x7f12011e
			public const int profile_transaction_points = 2131689758;
			
			// aapt resource value: 0x7f12011f
			public const int profile_transaction_row_address_label = 2131689759;
			
			// aapt resource value: 0x7f120120
			public const int profile_transaction_row_date_label = 2131689760;
			
			// aapt resource value: 0x7f120121
			public const int profile_transaction_row_phone_number_label = 2131689761;
			
			// aapt resource value: 0x7f120122
			public const int profile_transaction_row_time_label = 2131689762;
			
			// aapt resource value: 0x7f120123
			public const int profile_your_card_main_button = 2131689763;
			
			// aapt resource value: 0x7f120124
			public const int profile_your_points_banner = 2131689764;
			
			// aapt resource value: 0x7f120125
			public const int profile_your_points_main_button = 2131689765;
			
			// aapt resource value: 0x7f120126
			public const int program_name = 2131689766;
			
			// aapt resource value: 0x7f120127
			public const int project_id = 2131689767;
			
			// aapt resource value: 0x7f120128
			public const int search_menu_title = 2131689768;
			
			// aapt resource value: 0x7f120129
			public const int settings_contact_us_to_change_info = 2131689769;
			
			// aapt resource value: 0x7f12012a
			public const int settings_contact_us_to_change_info_number = 2131689770;
			
			// aapt resource value: 0x7f12012b
			public const int settings_loading_progress_message = 2131689771;
			
			// aapt resource value: 0x7f12012c
			public const int settings_loading_progress_title = 2131689772;
			
			// aapt resource value: 0x7f12012d
			public const int settings_progress_message = 2131689773;
			
			// aapt resource value: 0x7f12012e
			public const int settings_progress_title = 2131689774;
			
			// aapt resource value: 0x7f12012f
			public const int settings_submit_button = 2131689775;
			
			// aapt resource value: 0x7f120130
			public const int settings_title = 2131689776;
			
			// aapt resource value: 0x7f120131
			public const int special_offers_find_locations = 2131689777;
			
			// aapt resource value: 0x7f120132
			public const int special_offers_location_denied_message = 2131689778;
			
			// aapt resource value: 0x7f120133
			public const int special_offers_location_denied_title = 2131689779;
			
			// aapt resource value: 0x7f120134
			public const int special_offers_nearby_stores = 2131689780;
			
			// aapt resource value: 0x7f120135
			public const int special_offers_picker_label = 2131689781;
			
			// aapt resource value: 0x7f120136
			public const int special_offers_picker_title = 2131689782;
			
			// aapt resource value: 0x7f120137
			public const int special_offers_request_location_cancel = 2131689783;
			
			// aapt resource value: 0x7f120138
			public const int special_offers_request_location_dismiss = 2131689784;
			
			// aapt resource value: 0x7f120139
			public const int special_offers_request_location_message_android = 2131689785;
			
			// aapt resource value: 0x7f12013a
			public const int special_offers_request_location_message_ios = 2131689786;
			
			// aapt resource value: 0x7f12013b
			public const int special_offers_request_location_settings = 2131689787;
			
			// aapt resource value: 0x7f12013c
			public const int special_offers_request_location_title = 2131689788;
			
			// aapt resource value: 0x7f12013d
			public const int special_offers_tobacco_provider = 2131689789;
			
			// aapt resource value: 0x7f12013e
			public const int special_offers_tobacco_subtitle = 2131689790;
			
			// aapt resource value: 0x7f12013f
			public const int special_offers_tobacco_title = 2131689791;
			
			// aapt resource value: 0x7f120140
			public const int status_bar_notification_info_overflow = 2131689792;
			
			// aapt resource value: 0x7f120141
			public const int tab_bar_about_title = 2131689793;
			
			// aapt resource value: 0x7f120142
			public const int tab_bar_contact_title = 2131689794;
			
			// aapt resource value: 0x7f120143
			public const int tab_bar_locations_title = 2131689795;
			
			// aapt resource value: 0x7f120144
			public const int tab_bar_profile_title = 2131689796;
			
			// aapt resource value: 0x7f120145
			public const int tab_bar_terms_title = 2131689797;
			
			// aapt resource value: 0x7f120146
			public const int terms_banner = 2131689798;
			
			// aapt resource value: 0x7f120147
			public const int terms_tab_title = 2131689799;
			
			// aapt resource value: 0x7f120148
			public const int terms_url = 2131689800;
			
			// aapt resource value: 0x7f120149
			public const int test_payment_url = 2131689801;
			
			// aapt resource value: 0x7f12014a
			public const int virtual_card_flip_button_text = 2131689802;
			
			// aapt resource value: 0x7f12014b
			public const int web_directions_title = 2131689803;
			
			// aapt resource value: 0x7f12014c
			public const int web_fantasy_football_title = 2131689804;
			
			// aapt resource value: 0x7f12014d
			public const int web_forgot_pin_title = 2131689805;
			
			// aapt resource value: 0x7f12014e
			public const int web_poker_title = 2131689806;
			
			// aapt resource value: 0x7f12014f
			public const int web_special_offers_title = 2131689807;
			
			// aapt resource value: 0x7f120150
			public const int your_card_title = 2131689808;
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private String() {
			}
		}
		public partial class Style {
			// aapt resource value: 0x7f130000
			public const int AlertDialogTheme = 2131951616;
			
			// aapt resource value: 0x7f130001
			public const int KickbackTheme_CustomFont = 2131951617;
			
			static Style() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Style() {
			}
		}
		public partial class Styleable {
			// aapt resource value: { 0x7f040001,0x7f040002 }
			public static int[] WebButton = new int[] {
					2130968577,
					2130968578};
			
			// aapt resource value: 0
			public const int WebButton_url = 0;
			
			// aapt resource value: 1
			public const int WebButton_url_title = 1;
			
			static Styleable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
