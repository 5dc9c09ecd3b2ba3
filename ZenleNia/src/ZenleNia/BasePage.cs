using System.Linq;
using TinyIoC;
using Xamarin.Forms;
using ZenleNia.Configuration.Settings;

namespace ZenleNia
{
    /// <summary>
    /// Page base: passes appearing and disappearing on to its ViewModel, and applies the custom
    /// default font when the UI settings ask for it.
    /// </summary>
    public class BasePage : ContentPage
    {
        protected void SetFont()
        {
            var settings = TinyIoCContainer.Current.Resolve<ISettingsManager>();
            if (!settings[UiSetting.use_custom_default_font].BoolValue)
                return;

            var font = settings[UiSetting.default_font_name].StringValue;
            foreach (var element in Content.Descendants())
            {
                if (element is Label label)
                    label.FontFamily = font;
                else if (element is Button button)
                    button.FontFamily = font;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as ViewModel)?.OnViewAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as ViewModel)?.OnViewDisappearing();
        }
    }
}
