/*
 * ViewCell code-behind; the constructor only loads its XAML-defined layout.
 */
using Xamarin.Forms.Xaml;

namespace ZenleNia
{
    public partial class TransactionCell_Tablet : Xamarin.Forms.ViewCell
    {
        public TransactionCell_Tablet()
        {
            InitializeComponent();
        }
    }
}
