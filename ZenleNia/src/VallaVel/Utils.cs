/*
 * Extension methods that classify screen orientation by comparing the width and height of the
 * default display's window area, not by reading the device configuration.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Graphics;

namespace VallaVel
{
    public static class Utils
    {
        public static bool IsPortrait(this Android.App.Activity me)
        {
            return me.ScreenOrientation() == Orientation.ORIENTATION_PORTRAIT;
        }

        public static bool IsPortrait(this Android.Support.V4.App.Fragment me)
        {
            // A fragment that is not attached has a null Activity, and the call then fails inside
            // ScreenOrientation.
            return me.Activity.IsPortrait();
        }

        public static Orientation ScreenOrientation(this Android.App.Activity me)
        {
            Display display = me.WindowManager.DefaultDisplay;
            Rect size = new Rect();
            // Fills the rectangle with the current window area in pixels; 1080×1920 gives
            // portrait, 1920×1080 landscape, and equal sides square, so the UNDEFINED starting
            // value is always overwritten.
            display.GetRectSize(size);
            Orientation result = Orientation.ORIENTATION_UNDEFINED;
            if (size.Width() == size.Height())
            {
                result = Orientation.ORIENTATION_SQUARE;
            }
            else if (size.Width() < size.Height())
            {
                result = Orientation.ORIENTATION_PORTRAIT;
            }
            else
            {
                result = Orientation.ORIENTATION_LANDSCAPE;
            }

            return result;
        }

        public enum Orientation
        {
            ORIENTATION_UNDEFINED,
            ORIENTATION_SQUARE,
            ORIENTATION_PORTRAIT,
            ORIENTATION_LANDSCAPE
        }
    }
}
