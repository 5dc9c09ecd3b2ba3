/*
 * Draws a card face: either a white rounded rectangle with a rotated UPC-A barcode and its digits,
 * or a bitmap decoded from a resource for the back side. On each size change,
 * CalculateAspectCardFit centres the largest card of the current aspect ratio inside the padded
 * view, derives the barcode, label and text rectangles from fixed ratios, and raises
 * CardRectChanged. GenerateBarcode then renders the barcode bitmap at that size. Setting
 * CardNumber converts the number and regenerates the bitmap, and OnDraw paints whichever face Side
 * selects. The back face needs CardImageResource to be set before it is drawn.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Graphics;
using ZenleNia;
using ZXing.Common;
using ZXing;
using ZenleNia.Logging;
using ZXing.Mobile;

namespace VallaVel
{
    public class BarcodeView : View
    {
        #region Member Variables

        /// <summary>
        /// Selects which face OnDraw paints.
        /// </summary>
        public enum SideType
        {
            Barcode,
            Back
        }

        public SideType Side
        {
            get
            {
                return _side;
            }
            set
            {
                // Invalidate makes the new side appear on the next draw.
                _side = value;
                Invalidate();
            }
        }

        public string CardNumber
        {
            get
            {
                return _cardNumber;
            }
            set
            {
                _cardNumber = value;
                // The converted string is both encoded in the barcode and printed as its digits.
                _codeUPCa = BarcodeUtils.Kickback2UPC_A(_cardNumber);
                // Before the first layout GenerateBarcode returns without drawing anything, and
                // OnSizeChanged builds the bitmap later.
                GenerateBarcode();
                Invalidate();
            }
        }

        public int CardImageResource
        {
            get
            {
                return _cardImageResource;
            }
            set
            {
                _cardImageResource = value;
                // Decodes the resource once here and replaces the aspect ratio with the bitmap's
                // width divided by its height. The new ratio is used the next time OnSizeChanged
                // lays out the card, because this setter neither recomputes the rectangles nor
                // invalidates.
                _cardImageBitmap = BitmapFactory.DecodeResource(this.Resources, this.CardImageResource);
                this.CreditCardAspect_Portrait = (float)_cardImageBitmap.Width / (float)_cardImageBitmap.Height;
            }
        }

        private String _cardNumber;
        private String _codeUPCa;
        private SideType _side = SideType.Barcode;
        private Bitmap _cardImageBitmap;
        private int _cardImageResource;

        /// <summary>
        /// Unrotated barcode as rendered by ZXing. It is null until a write succeeds and again
        /// after a failed one, and OnDraw skips the barcode and digits while it is null.
        /// </summary>
        private Bitmap _bitmap;

        /// <summary>
        /// Width-to-height ratio used to fit the card into the view. It is the default until
        /// CardImageResource sets the bitmap's own ratio.
        /// </summary>
        private float CreditCardAspect_Portrait = 0.630607548096698f;

        private RectF _cardRect;

        /// <summary>
        /// Null until the first OnSizeChanged has run CalculateAspectCardFit.
        /// </summary>
        public RectF CardRect
        {
            get { return _cardRect; }
        }

        private RectF _barcodeRect;
        private RectF _labelBbRect;
        private RectF _textRect;

        /// <summary>
        /// Corner radius is this fraction of the card width; for example, a 300 px wide card gets
        /// 15 px corners.
        /// </summary>
        private float cardCornerToWidthRatio = 0.05f;
        /// <summary>
        /// Each RectF holds left, top, right and bottom as fractions of the card's width and
        /// height, which RectFromRatios converts to pixels.
        /// </summary>
        private RectF barcodeRatios = new RectF(0.17f, 0.12f, 0.82f, 0.87f);
        private RectF labelBackgroundRatios = new RectF(0.17f, 0.26f, 0.27f, 0.74f);
        private RectF textRatios = new RectF(0.17f, 0.28f, 0.24f, 0.72f);

        #endregion


        public event EventHandler CardRectChanged;

        /// <summary>
        /// Exceptions thrown by handlers are logged and swallowed, so a failing listener does not
        /// abort layout.
        /// </summary>
        private void FireCardRectChanged()
        {
            try
            {
                if (CardRectChanged != null)
                {
                    CardRectChanged(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                Logger.Error("BarcodeView.CardRectChanged caught an exception:" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        public BarcodeView(Context context)
            : base(context)
        {
            
        }

        public BarcodeView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public BarcodeView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            // Layout must come before GenerateBarcode, which sizes the bitmap from _barcodeRect
            // and skips while _cardRect is empty.
            base.OnSizeChanged(w, h, oldw, oldh);
            this.CalculateAspectCardFit();
            this.GenerateBarcode();
        }

        /// <summary>
        /// For a 400x800 view with no padding, viewAspect is 0.5. The card ratio is larger, so the
        /// card takes the full 400 width and a height of about 634. It is then centred with a top
        /// of about 83.
        /// </summary>
        private void CalculateAspectCardFit()
        {
            RectF viewRect = new RectF(PaddingLeft, PaddingTop, this.Width - PaddingRight, this.Height - PaddingBottom);
            float viewAspect = viewRect.Width() / viewRect.Height();

            float actualWidth, actualHeight;
            // A card relatively wider than the view is limited by the view's width; otherwise it
            // is limited by the view's height.
            if (CreditCardAspect_Portrait > viewAspect)
            {
                actualWidth = viewRect.Width();
                actualHeight = viewRect.Width() / (CreditCardAspect_Portrait);
            }
            else
            {
                actualWidth = viewRect.Height() * (CreditCardAspect_Portrait);
                actualHeight = viewRect.Height();
            }
            // Find out where to put the card - create a rect for it    
            float left, top;
            left = viewRect.Left + (viewRect.Width() - actualWidth) / 2;
            top = viewRect.Top + (viewRect.Height() - actualHeight) / 2;
            _cardRect = new RectF(left, top, left + actualWidth, top + actualHeight);

            // RectFromRatios measures from the card's own top-left corner at 0,0, so Offset moves
            // each result into view coordinates.
            _barcodeRect = RectFromRatios(_cardRect, barcodeRatios);
            _barcodeRect.Offset(left, top);

            _labelBbRect = RectFromRatios(_cardRect, labelBackgroundRatios);
            _labelBbRect.Offset(left, top);

            _textRect = RectFromRatios(_cardRect, textRatios);
            _textRect.Offset(left, top);

            this.FireCardRectChanged();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            if (_side == SideType.Barcode)
            {
                this.DrawCardBackground(canvas);
                // The barcode and the digits over it are drawn only once a bitmap has been
                // generated.
                if (_bitmap != null)                
                {
                    this.DrawBarcode(canvas);
                    this.DrawCode(canvas);
                }
            }
            else
            {
                this.DrawBackSide(canvas);
            }
        }

        private void DrawBackSide(Canvas canvas)
        {
            // source rect in case out data is extra big (it never should be)
            Rect sourceRect = new Rect(0, 0, _cardImageBitmap.Width, _cardImageBitmap.Height);
            canvas.DrawBitmap(_cardImageBitmap, sourceRect, _cardRect, new Paint());
        }

        private void DrawCardBackground(Canvas canvas)
        {
            Paint paint = new Paint();
            paint.Color = Color.White;
            canvas.DrawRoundRect(_cardRect, _cardRect.Width() * cardCornerToWidthRatio, _cardRect.Width() * cardCornerToWidthRatio, paint);
        }

        /// <summary>
        /// Rotating by 90 degrees swaps the bitmap's sides. Because GenerateBarcode renders with
        /// the rectangle's width and height exchanged, the rotated image matches _barcodeRect and
        /// is drawn unscaled at its top-left corner. A new rotated bitmap is created on every draw.
        /// </summary>
        private void DrawBarcode(Canvas canvas)
        {
            Paint paint = new Paint();

            Matrix matrix = new Matrix();
            matrix.PostRotate(90f);
            var rotatedBitmap = Bitmap.CreateBitmap(_bitmap, 0, 0, _bitmap.Width, _bitmap.Height, matrix, true);
            canvas.DrawBitmap(rotatedBitmap, _barcodeRect.Left, _barcodeRect.Top, paint);
        } 

        private void DrawDebugRectangles(Canvas canvas)
        {
            Paint paint = new Paint();
            paint.Color = Color.Blue;
            paint.SetStyle(Paint.Style.Stroke);
            canvas.DrawRect(_barcodeRect, paint);
            canvas.DrawRect(_labelBbRect, paint);
            canvas.DrawRect(_textRect, paint);
        }

        /// <summary>
        /// Paints a white patch over part of the barcode, then prints the digits on it rotated.
        /// _codeUPCa is non-null here, because a bitmap only exists after it was set.
        /// </summary>
        private void DrawCode(Canvas canvas)
        {
            Paint paint = new Paint();
            paint.Color = Color.White;
            canvas.DrawRect(_labelBbRect, paint);

            Paint textPaint = new Paint();
            textPaint.Color = Color.Black;
            Typeface clBold = Typeface.Create(Typeface.SansSerif, TypefaceStyle.Bold);
            textPaint.SetTypeface(clBold);
            // After rotation the text runs along the rectangle's height, so that height is the
            // width to fit.
            float textHeight = _textRect.Height();

            float textSize = GetTextSizeForWidth(textPaint, textHeight, _codeUPCa);
            
            textPaint.TextSize = textSize;
            canvas.Save();
            canvas.Rotate(90);
            // After Rotate(90), a point (x, y) maps to the screen point (-y, x). Drawing at (top,
            // -left) therefore puts the baseline on the text rectangle's left edge, starting at
            // its top, with the text running downward.
            canvas.DrawText(_codeUPCa, _textRect.Top, -_textRect.Left, textPaint);
            canvas.Restore();
        }

        /// <summary>
        /// Example: a 300x476 card with barcodeRatios gives left 51, top about 57, and a size of
        /// 300x0.65 by 476x0.75, which is 195 by 357. The result is relative to 0,0, not to
        /// source.Left and source.Top.
        /// </summary>
        private RectF RectFromRatios(RectF source, RectF ratio)
        {
            float left = source.Width() * ratio.Left;
            float top = source.Height() * ratio.Top;
            return new RectF(left, top, left + source.Width() * ratio.Width(), top + source.Height() * ratio.Height());
        }

        private bool GenerateBarcode()
        {
            // Returns true when skipped, so true does not mean a bitmap exists. A failed write
            // clears _bitmap, so no earlier card's barcode is drawn.
            if (this.Height == 0 || this.Width == 0 || _codeUPCa == null || _cardRect.IsEmpty)
            {
                // The zero-size checks come first, so _cardRect is not read before the first
                // layout has assigned it.
                return true;
            }

            var writer = new BarcodeWriter
            {
                Format = ZXing.BarcodeFormat.UPC_A,
                Options = new EncodingOptions
                {
                    Height = (int)_barcodeRect.Width(),
                    Width = (int)_barcodeRect.Height(),
                }
            };

            try
            {
                _bitmap = writer.Write(_codeUPCa);
                return true;
            }
            catch (Exception)
            {
                _bitmap = null;
                return false;
            }
        }

        /// <summary>
        /// Text width grows linearly with text size, so the text is measured once at the test size
        /// and the size is scaled. For example, if the bounds are 240 px wide at size 48 and the
        /// desired width is 100, the result is 20.
        /// </summary>
        private float GetTextSizeForWidth(Paint paint, float desiredWidth, String text)
        {
            // Pick a reasonably large value for the test. Larger values produce
            // more accurate results, but may cause problems with hardware
            // acceleration. But there are workarounds for that, too; refer to
            // http://stackoverflow.com/questions/6253528/font-size-too-large-to-fit-in-cache
            float testTextSize = 48f;
            paint.TextSize = testTextSize;
            Rect bounds = new Rect();
            paint.GetTextBounds(text, 0, text.Length, bounds);
            return testTextSize * desiredWidth / bounds.Width();
        }
    }
}
