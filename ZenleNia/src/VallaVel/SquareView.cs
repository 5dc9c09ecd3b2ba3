/*
 * Button that is always measured square. The width the parent offers is turned into an exact spec
 * and used for both dimensions; for example, an at-most 200 px width yields a 200x200 button.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Util;

namespace VallaVel
{
    public class SquareView : Button
    {
        public SquareView(Context context)
            : base(context)
        {

        }

        public SquareView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {

        }

        public SquareView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {

        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int size = View.MeasureSpec.MakeMeasureSpec(View.MeasureSpec.GetSize(widthMeasureSpec), MeasureSpecMode.Exactly);
            base.OnMeasure(size, size);
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            this.Text = this.Text; // force update the text auto-sizing
        }
    }
}
