// Stand-in for the Android host (Mono.Android, not served here): text and graphics types. Nothing
// is drawn: a canvas keeps the text and named images drawn on it, a bitmap its size (and the
// name of what it shows), a drawable its resource.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.Res;
using Java.Lang;

namespace Android.Text
{
	public interface IEditable : ICharSequence
	{
		IEditable Append(char text);
		void Clear();
	}

	public class AfterTextChangedEventArgs : EventArgs
	{
		public AfterTextChangedEventArgs(IEditable editable)
		{
			Editable = editable;
		}

		public IEditable Editable { get; }
	}

	public enum SpanTypes
	{
		ExclusiveExclusive = 33
	}

	/// <summary>Text with styled ranges; nothing is drawn, so only the text is shown.</summary>
	public class SpannableString : Java.Lang.Object, ICharSequence
	{
		readonly string text;
		readonly List<(Java.Lang.Object, int, int)> spans = new List<(Java.Lang.Object, int, int)>();

		public SpannableString(string source)
		{
			text = source;
		}

		public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
		{
			spans.Add((what, start, end));
		}

		public override string ToString()
		{
			return text;
		}
	}
}

namespace Android.Text.Style
{
	public class StyleSpan : Java.Lang.Object
	{
		public StyleSpan(Android.Graphics.TypefaceStyle style)
		{
			Style = style;
		}

		public Android.Graphics.TypefaceStyle Style { get; }
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		readonly int argb;

		public Color(int argb)
		{
			this.argb = argb;
		}

		public static Color White { get { return new Color(unchecked((int)0xFFFFFFFF)); } }
		public static Color Black { get { return new Color(unchecked((int)0xFF000000)); } }
		public static Color Blue { get { return new Color(unchecked((int)0xFF0000FF)); } }
		public static Color Transparent { get { return new Color(0); } }

		public int ToArgb()
		{
			return argb;
		}
	}

	[Flags]
	public enum PaintFlags
	{
		AntiAlias = 1,
		UnderlineText = 8
	}

	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1
	}

	public class Typeface : Java.Lang.Object
	{
		Typeface(string family, TypefaceStyle style)
		{
			Family = family;
			Style = style;
		}

		public static Typeface SansSerif { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);
		public string Family { get; }
		public TypefaceStyle Style { get; }

		public static Typeface Create(Typeface family, TypefaceStyle style)
		{
			return new Typeface(family.Family, style);
		}
	}

	public class Paint : Java.Lang.Object
	{
		public Paint()
		{
		}

		public Paint(PaintFlags flags)
		{
			Flags = flags;
		}

		public PaintFlags Flags { get; }
		public Align TextAlign { get; set; }
		public Color Color { get; set; }
		public float TextSize { get; set; } = 12;
		public Typeface Typeface { get; private set; }
		public Style PaintStyle { get; private set; }

		public void SetTypeface(Typeface typeface)
		{
			Typeface = typeface;
		}

		public void SetStyle(Style style)
		{
			PaintStyle = style;
		}

		/// <summary>No font is loaded: a character is taken as 0.6 of the text size wide.</summary>
		public void GetTextBounds(string text, int start, int end, Rect bounds)
		{
			bounds.Set(0, -(int)TextSize, (int)System.Math.Ceiling((end - start) * TextSize * 0.6), 0);
		}

		/// <summary>The font's ascent above the baseline (negative), taken as 0.9 of the text size.</summary>
		public float Ascent()
		{
			return -0.9f * TextSize;
		}

		public float Descent()
		{
			// The descent is taken as 0.2 of the text size rather than read from a font.
			return 0.2f * TextSize;
		}

		public enum Align
		{
			Left = 0,
			Center = 1
		}

		public enum Style
		{
			Fill = 0,
			Stroke = 1
		}
	}

	public class Rect : Java.Lang.Object
	{
		public Rect()
		{
		}

		public Rect(int left, int top, int right, int bottom)
		{
			Set(left, top, right, bottom);
		}

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }

		public int Width()
		{
			return Right - Left;
		}

		public int Height()
		{
			return Bottom - Top;
		}

		public void Set(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}
	}

	public class RectF : Java.Lang.Object
	{
		public RectF(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }
		public bool IsEmpty { get { return Left >= Right || Top >= Bottom; } }

		public float Width()
		{
			return Right - Left;
		}

		public float Height()
		{
			return Bottom - Top;
		}

		public void Offset(float dx, float dy)
		{
			Left += dx;
			Right += dx;
			Top += dy;
			Bottom += dy;
		}
	}

	public class Matrix : Java.Lang.Object
	{
		internal float Degrees { get; private set; }

		public bool PostRotate(float degrees)
		{
			Degrees += degrees;
			return true;
		}
	}

	/// <summary>A bitmap's size; the pixels are never drawn.</summary>
	public class Bitmap : Java.Lang.Object
	{
		internal Bitmap(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; }
		public int Height { get; }
		/// <summary>What it shows: its drawable's name, or a barcode's format and content.</summary>
		internal string Name { get; set; }

		public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
		{
			// Only the rotation shapes the result: x, y and filter are ignored and any angle but a
			// quarter turn keeps width and height, where Android grows the bitmap to hold a 45
			// degree turn.
			bool quarterTurn = System.Math.Abs(m.Degrees % 180) == 90;
			return quarterTurn ? new Bitmap(height, width) { Name = source.Name } : new Bitmap(width, height) { Name = source.Name };
		}
	}

	public static class BitmapFactory
	{
		/// <summary>The size of Resources/drawable*/{name}.png from its header (1x1 if it has none).</summary>
		public static Bitmap DecodeResource(Resources res, int id)
		{
			string name = Host.ResourceName("Drawable", id);
			string file = Directory.GetDirectories(Path.Combine(Host.AppDirectory, "Resources"), "drawable*")
				.Select(d => Path.Combine(d, name + ".png")).FirstOrDefault(File.Exists);
			// No PNG for the name, as for an XML drawable, gives a 1x1 bitmap with no name instead
			// of Android's null.
			if (file == null)
			{
				return new Bitmap(1, 1);
			}
			var header = new byte[24];
			using (var stream = File.OpenRead(file))
			{
				stream.Read(header, 0, header.Length);
			}
			// Width and height come from the PNG IHDR chunk at bytes 16 and 20, unscaled, while
			// Android scales a drawable by its folder's density against the screen's.
			return new Bitmap(BigEndian(header, 16), BigEndian(header, 20)) { Name = name };
		}

		static int BigEndian(byte[] bytes, int at)
		{
			return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
		}
	}

	/// <summary>Keeps the text and the named images drawn on it, in order.</summary>
	public class Canvas : Java.Lang.Object
	{
		public List<string> Texts { get; } = new List<string>();

		public void DrawText(string text, float x, float y, Paint paint)
		{
			Texts.Add(text);
		}

		public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint)
		{
		}

		public void DrawRect(RectF rect, Paint paint)
		{
		}

		public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint)
		{
			DrawBitmap(bitmap, dst.Left, dst.Top, paint);
		}

		public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
		{
			if (bitmap.Name != null)
			{
				Texts.Add("image " + bitmap.Name);
			}
		}

		public int Save()
		{
			// Always 1 and nothing is saved; Android returns a count that grows with each nested
			// save.
			return 1;
		}

		public void Rotate(float degrees)
		{
		}

		public void Restore()
		{
		}
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		public Drawable(int resourceId)
		{
			ResourceId = resourceId;
		}

		public int ResourceId { get; }
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color) : base(0)
		{
			Color = color;
		}

		public Color Color { get; }
	}
}
