/*
 * Computes the geometry of a ribbon banner for a given size. Calculate must be called before
 * reading any shape, because every shape is null until then. It places a central rectangle inset
 * by the paddings, a triangular shadow under each end of that rectangle, and two five-point end
 * pieces with a V notch on the outer edge. Each call replaces all shapes, so they always match the
 * last size passed in. The right-hand shapes mirror the left ones about the width.
 */
using Xamarin.Forms;

namespace ZenleNia.Banner
{
    public class RibbonShape
    {
        readonly double DefaultRectanglePaddingHorizontalProportion = 0.1f;
        readonly double DefaultRectanglePaddingBottomProportion = 0.2f;

        readonly double DefaultShadowWidthProportion = 0.07f;

        /// <summary>
        /// The end pieces span this fraction of the height, measured up from the bottom.
        /// </summary>
        readonly double DefaultEndHeightProportion = 0.8f;
        /// <summary>
        /// Depth of the V notch as a fraction of the full width.
        /// </summary>
        readonly double DefaultEndCutOutWidthProportion = 0.05f;




        public Rect Rectangle;

        public double RectangleHorizontalPadding { get; private set; }

        public double RectangleBottomPadding { get; private set; }

        public Point[] LeftShadowPoints { get; private set; }

        public Point[] RightShadowPoints { get; private set; }

        public Point[] LeftEndPoints { get; private set; }

        public Point[] RightEndPoints { get; private set; }

        /// <summary>
        /// Example: width 200, height 48, horizontalPadding 10, bottomPadding 8 gives Rectangle
        /// (10, 0, 190, 40), with shadows and end pieces reaching to y = 48.
        /// </summary>
        public void Calculate(double width, double height, double horizontalPadding, double bottomPadding)
        {
            RectangleHorizontalPadding = horizontalPadding;
            RectangleBottomPadding = bottomPadding;
            Rectangle = new Rect(RectangleHorizontalPadding, 0, width - RectangleHorizontalPadding, height - RectangleBottomPadding);

            // The shadow is as wide as the padding, so the left shadow spans x from padding to
            // twice the padding, which is 10 to 20 in the example.
            var shadowWidth = horizontalPadding;
            var shadowBottom = height-RectangleBottomPadding;
            // Right triangle: it runs along the rectangle's bottom edge, then down to the full
            // height at its inner corner, for example (10,40), (20,40), (20,48).
            LeftShadowPoints = new Point[]
            {
                new Point(RectangleHorizontalPadding, shadowBottom),
                new Point(RectangleHorizontalPadding + shadowWidth, shadowBottom),
                new Point(RectangleHorizontalPadding + shadowWidth, height)
            };
            RightShadowPoints = new Point[]
            {
                new Point(width - RectangleHorizontalPadding, shadowBottom),
                new Point(width - RectangleHorizontalPadding - shadowWidth, shadowBottom),
                new Point(width - RectangleHorizontalPadding - shadowWidth, height)
            };

            // The proportions are float literals stored as double, so 1 - 0.8f is slightly under
            // 0.2. The cast truncates: height 48 gives 9.599… and then 9, and an exact multiple of
            // 5 such as 50 gives 9, not 10.
            var endTop = (int)(height*(1 - DefaultEndHeightProportion));
            var endCutOutLeftX = (int)(width * DefaultEndCutOutWidthProportion);
            // Points in path order: outer top, inner top, inner bottom, outer bottom, then the
            // notch. With height 48 and width 200 the notch is (10, 28.5); the y is a double,
            // halfway down the end piece.
            LeftEndPoints = new Point[]
            {
                new Point(0, endTop),
                new Point(RectangleHorizontalPadding + shadowWidth, endTop),
                new Point(RectangleHorizontalPadding + shadowWidth, height),
                new Point(0, height),
                new Point(endCutOutLeftX, endTop+(height-endTop)/2)
            };
            // Mirrors the notch x about the width: 200 - 10 = 190 in the example.
            var endCutOutRightX = width - endCutOutLeftX;
            RightEndPoints = new Point[]
            {
                new Point(width, endTop),
                new Point(width - RectangleHorizontalPadding - shadowWidth, endTop),
                new Point(width - RectangleHorizontalPadding - shadowWidth, height),
                new Point(width, height),
                new Point(endCutOutRightX, endTop+(height-endTop)/2)
            };

        }

    }
}
