/*
 * Mutable rectangle held as four edge coordinates; the constructor stores them unchecked, so Right
 * may be less than Left.
 */
namespace ZenleNia.Banner
{
    public class Rect
    {
        public double Left { get; set;}
        public double Top {get; set;}

        public double Right { get; set; }

        public double Bottom { get; set; }

        public Rect(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }


    }
}
