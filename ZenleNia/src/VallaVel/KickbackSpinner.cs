/*
 * Spinner that applies the shared static background drawable in every constructor. The
 * parameterless constructor takes its context from the current activity reported by
 * CrossCurrentActivity. Changing GlobalBackgroundResoure affects only spinners constructed
 * afterwards.
 */
using Android.Content;
using Android.Runtime;
using Plugin.CurrentActivity;

namespace VallaVel
{
    public class KickbackSpinner : Android.Widget.Spinner
    {
        public static int GlobalBackgroundResoure = Resource.Drawable.spinner_bg;

        public KickbackSpinner() : base(CrossCurrentActivity.Current.Activity)
        {
            this.Initialize();
        }

        public KickbackSpinner(Context context) : base(context)
        {
            this.Initialize();
        }

        public KickbackSpinner(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            this.Initialize();
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object. It applies the background as well.
        /// </summary>
        public KickbackSpinner(System.IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
            this.Initialize();
        }

        protected void Initialize()
        {
            this.SetBackgroundResource(KickbackSpinner.GlobalBackgroundResoure);
        }
    }
}
