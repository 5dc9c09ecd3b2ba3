using System.Linq;
using Xamarin.Forms.Xaml;

namespace ZenleNia
{
    public partial class MainView_Tablet : BasePage
    {
        public MainView_Tablet()
        {
            // The binding context is set after InitializeComponent, so the change override below
            // hands it to the XAML resources.
            InitializeComponent();
            BindingContext = new MainViewModel();
            SetFont();
        }

        override protected void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (this.Resources != null)
            {
                // Resource dictionary entries do not pick up the page's binding context by
                // themselves. They are given it here each time it changes.
                foreach (var resource in this.Resources.Values.OfType<Xamarin.Forms.BindableObject>())
                {
                    resource.BindingContext = this.BindingContext;
                }
            }
        }
    }
}
