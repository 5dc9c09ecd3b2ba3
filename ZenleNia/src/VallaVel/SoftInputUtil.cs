using Android.Content;
using Android.Views;
using Android.Views.InputMethods;

namespace VallaVel
{
    public static class SoftInputUtil
    {
        /// <summary>
        /// Hides the keyboard shown for the view; with no focused view there is nothing to hide.
        /// </summary>
        public static void hideKeyboard(Context context, View view)
        {
            if (view == null)
                return;

            var inputMethodManager = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, 0);
        }
    }
}
