/*
 * Page that loads its XAML layout, then applies fonts with SetFont; its OnAppearing adds nothing
 * beyond the base page.
 */
using ZenleNia.Configuration.Colors;
using ZenleNia.Configuration.Strings;
using TinyIoC;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZenleNia
{
    public partial class OffersView : BasePage
    {
        BoxView box;

        public OffersView()
        {
            InitializeComponent();

            SetFont();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }

}
