/*
 * UI key names kept as string constants, each spelled like its constant's name. Banner keys come
 * in main, games and tab variants, and each variant group has to stay complete.
 */
namespace ZenleNia
{
    public static class UiSetting
    {
        /// <summary>
        /// Mode key for each banner: main, games and tab.
        /// </summary>
        public const string main_banner_mode = "main_banner_mode";
        public const string games_banner_mode = "games_banner_mode";
        public const string tab_banner_mode = "tab_banner_mode";
        
        /// <summary>
        /// Full-screen flag keys, with the same three banner variants.
        /// </summary>
        public const string main_banner_fullscreen = "main_banner_fullscreen";
        public const string games_banner_fullscreen = "games_banner_fullscreen";
        public const string tab_banner_fullscreen = "tab_banner_fullscreen";

        /// <summary>
        /// Font keys: banner font name and file, plus whether to use a custom default font and
        /// which one.
        /// </summary>
        public const string banner_font_name = "banner_font_name";
        public const string banner_font_file_name = "banner_font_file_name";
        public const string use_custom_default_font = "use_custom_default_font";
        public const string default_font_file_name = "default_font_file_name";
        public const string default_font_name = "default_font_name";

        /// <summary>
        /// Font size keys for iphone, one per banner variant.
        /// </summary>
        public const string tab_banner_font_size_iphone = "tab_banner_font_size_iphone";
        public const string games_banner_font_size_iphone = "games_banner_font_size_iphone";
        public const string main_banner_font_size_iphone = "main_banner_font_size_iphone";

        /// <summary>
        /// The same three font size keys for ipad.
        /// </summary>
        public const string tab_banner_font_size_ipad = "tab_banner_font_size_ipad";
        public const string games_banner_font_size_ipad = "games_banner_font_size_ipad";
        public const string main_banner_font_size_ipad = "main_banner_font_size_ipad";

        /// <summary>
        /// Single key that selects the iOS status bar style.
        /// </summary>
        public const string ios_status_bar_style = "ios_status_bar_style";
    }
}
