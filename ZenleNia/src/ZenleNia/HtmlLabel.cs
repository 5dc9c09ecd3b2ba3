/*
 * Xamarin.Forms Label subclass with only an empty constructor, adding no behavior.
 */
using Xamarin.Forms;
namespace ZenleNia
{
    public class HtmlLabel : Label
    {
        public HtmlLabel()
        {
        }
    }
}
