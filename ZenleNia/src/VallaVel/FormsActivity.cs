using Android.App;
using Android.OS;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ZenleNia;

namespace VallaVel
{
    /// <summary>
    /// Shows the Forms page named by the extra forms_page_type: offers, offersMap (the locations
    /// of the offer in dataObject) or zipline (the page in html_string).
    /// </summary>
    [Activity(Label = "", Icon = "@drawable/launch_icon")]
    public class FormsActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Forms.Init(this, bundle);

            Page page = null;
            switch (Intent.GetStringExtra("forms_page_type"))
            {
                case "offers":
                    page = new OffersView { BindingContext = new OffersViewModel() };
                    break;
                case "offersMap":
                    // No map view here: the page lists the offer's locations in the region the
                    // offers were searched in.
                    var list = new ListView { ItemTemplate = new DataTemplate(typeof(TextCell)) };
                    list.ItemTemplate.SetBinding(TextCell.TextProperty, "Name");
                    list.SetBinding(ListView.ItemsSourceProperty, "Locations");
                    page = new ContentPage
                    {
                        BindingContext = new OfferMapViewModel
                        {
                            Offer = JsonConvert.DeserializeObject<Offer>(Intent.GetStringExtra("dataObject")),
                            VisibleRegion = OffersViewModel.Span
                        },
                        Content = list
                    };
                    break;
                case "zipline":
                    page = new HtmlView(new HtmlViewModel { HtmlString = Intent.GetStringExtra("html_string") });
                    break;
            }

            LoadApplication(new Xamarin.Forms.Application { MainPage = page });
        }
    }
}
