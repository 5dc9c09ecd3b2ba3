/*
 * Xamarin.Forms Frame subclass that adds no members or behavior of its own.
 */
using Xamarin.Forms;
namespace ZenleNia
{
    public class CustomFrame : Frame
    {
        public CustomFrame()
        {

        }
    }
}
