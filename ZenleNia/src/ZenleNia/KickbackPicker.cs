/*
 * Xamarin.Forms Picker subclass that adds nothing beyond an empty constructor.
 */
using Xamarin.Forms;
namespace ZenleNia
{
    public class KickbackPicker : Picker
    {
        public KickbackPicker()
        {
        }
    }
}
