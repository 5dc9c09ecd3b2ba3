/*
 * Page that binds to an HtmlViewModel; both constructors set the binding context before
 * InitializeComponent, so XAML bindings find it as the markup loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZenleNia
{
    public partial class HtmlView : BasePage
    {
        #region Constructor

        public HtmlView()
        {
            this.BindingContext = new HtmlViewModel();
            InitializeComponent();
        }

        public HtmlView(HtmlViewModel viewModel)
        {
            // A null argument falls back to an empty model.
            this.BindingContext = viewModel ?? new HtmlViewModel();
            InitializeComponent();
        }

        #endregion
    }
}
