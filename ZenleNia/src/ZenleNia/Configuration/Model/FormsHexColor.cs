/*
 * Parses a hex colour string into a Xamarin.Forms Color as soon as it is constructed, and keeps
 * the colour name alongside it. Three forms are accepted after trimming: #RGB, #RRGGBB and
 * #AARRGGBB, with alpha first in the eight-digit form. Channels are scaled to the 0–1 range by
 * dividing by 255. Any other shape throws, so a bad value fails when the entry is created rather
 * than when it is drawn.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZenleNia.Configuration.Model
{
    public class FormsHexColor
    {
		public string name { get; set; }
        public Color color { get; set; }

        /// <summary>
        /// Parsing runs here, so any exception from FromString propagates out of the constructor.
        /// </summary>
        public FormsHexColor(string name, string val)
        {
            this.name = name;
            this.color = FromString(val);
        }

        protected Color FromString(string color)
        {
            string original = color;
            // Surrounding whitespace is allowed. An empty or all-whitespace value has no first
            // character, so indexing it throws IndexOutOfRangeException.
            color = color.Trim();

            if (color[0] == '#')
            {
                float a = 0;
                float r = 0;
                float g = 0;
                float b = 0;
                color = color.Substring(1, color.Length - 1);
                switch (color.Length)
                {
                    case 3:
                        // Multiplying one hex digit by 17 repeats it, so "a" (10) becomes 170, as
                        // if written "aa", giving 170/255 ≈ 0.667; "f" gives exactly 1.
                        r = ((int.Parse(color.Substring(0, 1), NumberStyles.HexNumber) * 17) / (float)Byte.MaxValue);
                        g = ((int.Parse(color.Substring(1, 1), NumberStyles.HexNumber) * 17) / (float)Byte.MaxValue);
                        b = ((int.Parse(color.Substring(2, 1), NumberStyles.HexNumber) * 17) / (float)Byte.MaxValue);
                        a = 1;
                        break;
                    case 6:
                        // A non-hex character in any pair makes int.Parse throw FormatException.
                        r = (int.Parse(color.Substring(0, 2), NumberStyles.HexNumber) / (float)Byte.MaxValue);
                        g = (int.Parse(color.Substring(2, 2), NumberStyles.HexNumber) / (float)Byte.MaxValue);
                        b = (int.Parse(color.Substring(4, 2), NumberStyles.HexNumber) / (float)Byte.MaxValue);
                        a = 1;
                        break;
                    case 8:
                        // Alpha comes first: "80FF0000" gives a = 128/255 ≈ 0.502, r = 1, g = 0, b
                        // = 0.
                        a = (int.Parse(color.Substring(0, 2), NumberStyles.HexNumber) / (float)Byte.MaxValue);
                        r = (int.Parse(color.Substring(2, 2), NumberStyles.HexNumber) / (float)Byte.MaxValue);
                        g = (int.Parse(color.Substring(4, 2), NumberStyles.HexNumber) / (float)Byte.MaxValue);
                        b = (int.Parse(color.Substring(6, 2), NumberStyles.HexNumber) / (float)Byte.MaxValue);
                        break;
                    default:
                        // Lengths other than 3, 6 or 8 digits after the '#', for example "#abcd",
                        // are rejected.
                        throw new ArgumentException("color is in wrong format: " + original);
                }
                return Color.FromRgba(r, g, b, a);
            }
            else
            {
                throw new ArgumentException("color is in wrong format: " + original);
            }
        }
    }
}
