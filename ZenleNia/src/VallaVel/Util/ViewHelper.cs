using Android.Views;

namespace VallaVel.Util
{
    public static class ViewHelper
    {
        /// <summary>
        /// Sets the given margins in pixels; a null margin keeps its current value.
        /// </summary>
        public static void SetViewMargins(this View view, int? left, int? top, int? right, int? bottom)
        {
            var layoutParams = (ViewGroup.MarginLayoutParams)view.LayoutParameters;
            layoutParams.SetMargins(left ?? layoutParams.LeftMargin, top ?? layoutParams.TopMargin,
                                    right ?? layoutParams.RightMargin, bottom ?? layoutParams.BottomMargin);
            view.LayoutParameters = layoutParams;
        }
    }
}
