/*
 * A View that draws its Text centred both ways, using a Paint set to centre alignment. Setting
 * Text or TextSizeDp triggers a redraw.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace VallaVel
{
    /// <summary>
    /// A banner that draws its text centred, at a size given in dp.
    /// </summary>
    public class BannerView : View
    {
        readonly Paint paint = new Paint(PaintFlags.AntiAlias) { TextAlign = Paint.Align.Center };
        string text;
        int textSizeDp;

        public BannerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Text
        {
            get { return text; }
            set { text = value; Invalidate(); }
        }

        public int TextSizeDp
        {
            get { return textSizeDp; }
            set
            {
                textSizeDp = value;
                // Converts dp to pixels for this screen; 16 dp at density 2 gives 32 px.
                paint.TextSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, value, Resources.DisplayMetrics);
                Invalidate();
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            if (text != null)
            {
                // Ascent is negative, so this baseline centres the glyph box. For Height 100,
                // ascent -30 and descent 8, it gives (100 + 30 - 8) / 2 = 61.
                canvas.DrawText(text, Width / 2f, (Height - paint.Ascent() - paint.Descent()) / 2f, paint);
            }
        }
    }
}
