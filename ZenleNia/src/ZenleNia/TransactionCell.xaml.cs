/*
 * ViewCell code-behind; the constructor only loads the layout defined in XAML.
 */
using Xamarin.Forms.Xaml;

namespace ZenleNia
{
    public partial class TransactionCell : Xamarin.Forms.ViewCell
    {
        public TransactionCell()
        {
            InitializeComponent();
        }
    }
}
