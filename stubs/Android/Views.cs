// Stand-in for the Android host (Mono.Android, not served here): views, view groups, the layout
// inflater that builds a view tree from the app's layout file, the display and the keyboard.
// Nothing is drawn: a view is given the screen's size when it is laid in, and its OnDraw runs on
// a canvas that keeps what was drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8
	}

	public enum SoftInput
	{
		StateVisible = 4,
		AdjustResize = 16,
		AdjustNothing = 48
	}

	public enum LayerType
	{
		Software = 1,
		Hardware = 2
	}

	public enum MeasureSpecMode
	{
		Exactly = 0x40000000
	}

	public class View : Java.Lang.Object
	{
		bool laidIn;
		bool dirty;

		public View(Context context)
		{
			Context = context;
		}

		public View(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{
		}

		/// <summary>Takes the id, visibility and size the layout element gives.</summary>
		public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
		{
			var set = (XmlAttributes)attrs;
			var id = Regex.Match(set.GetAttributeValue(XmlAttributes.AndroidNamespace, "id") ?? "", @"^@\+?(android:)?id/(\w+)$");
			Id = !id.Success ? -1
				: id.Groups[1].Success ? (int)typeof(Android.Resource.Id).GetFields().First(f => string.Equals(f.Name, id.Groups[2].Value, StringComparison.OrdinalIgnoreCase)).GetValue(null)
				: Host.ResourceId("Id", id.Groups[2].Value);
			string visibility = set.AndroidValue("visibility");
			Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			LayoutParameters = new ViewGroup.MarginLayoutParams(Size(set.AndroidValue("layout_width")), Size(set.AndroidValue("layout_height")));
		}

		protected View(IntPtr javaReference, JniHandleOwnership transfer)
		{
		}

		public Context Context { get; }
		public Resources Resources { get { return Resources.Instance; } }
		public int Id { get; set; } = -1;
		public object Tag { get; set; }
		public ViewStates Visibility { get; set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.MarginLayoutParams(-2, -2);
		public ViewGroup Parent { get; internal set; }
		public Drawable Background { get; set; }
		public bool VerticalScrollBarEnabled { get; set; } = true;
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
		public int Width { get { return Right - Left; } }
		public int Height { get { return Bottom - Top; } }
		public int MeasuredWidth { get; private set; }
		public int MeasuredHeight { get; private set; }
		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }
		/// <summary>Nothing is attached to a window manager here, so there is no token.</summary>
		public IBinder WindowToken { get { return null; } }
		/// <summary>What the last OnDraw drew (stand-in only: the device shows it).</summary>
		public Canvas LastDraw { get; private set; }
		internal int[] DrawableState { get; private set; }

		public event EventHandler Click;

		public virtual bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}

		public View FindViewById(int id)
		{
			return Find(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)Find(id);
		}

		internal virtual View Find(int id)
		{
			return Id == id ? this : null;
		}

		public bool RequestFocus()
		{
			if (Context is Activity activity)
			{
				activity.CurrentFocus = this;
			}
			return true;
		}

		public void SetPadding(int left, int top, int right, int bottom)
		{
			PaddingLeft = left;
			PaddingTop = top;
			PaddingRight = right;
			PaddingBottom = bottom;
		}

		public void SetBackgroundColor(Color color)
		{
			Background = new ColorDrawable(color);
		}

		public void SetBackgroundResource(int resid)
		{
			Background = new Drawable(resid);
		}

		/// <summary>Nothing is drawn, so the kind of layer changes nothing.</summary>
		public void SetLayerType(LayerType layerType, Paint paint)
		{
		}

		public void Invalidate()
		{
			dirty = true;
			Host.RequestLayout();
		}

		public void RefreshDrawableState()
		{
			DrawableState = OnCreateDrawableState(0);
		}

		protected virtual int[] OnCreateDrawableState(int extraSpace)
		{
			return new int[extraSpace];
		}

		/// <summary>Puts the additional states in the free (zero) slots at the end of the base states.</summary>
		protected static int[] MergeDrawableStates(int[] baseState, int[] additionalState)
		{
			int free = baseState.Length;
			while (free > 0 && baseState[free - 1] == 0)
			{
				free--;
			}
			Array.Copy(additionalState, 0, baseState, free, additionalState.Length);
			return baseState;
		}

		protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
		}

		protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
		}

		protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
		{
		}

		protected virtual void OnDraw(Canvas canvas)
		{
		}

		/// <summary>
		/// A view met for the first time is measured against the screen's size, sized and told so;
		/// then the view and its children are drawn if they are new or invalidated.
		/// </summary>
		internal void LayIn(int width, int height)
		{
			if (!laidIn)
			{
				laidIn = true;
				dirty = true;
				OnMeasure(MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
				Right = Left + MeasuredWidth;
				Bottom = Top + MeasuredHeight;
				OnSizeChanged(Width, Height, 0, 0);
			}
			if (dirty)
			{
				dirty = false;
				LastDraw = new Canvas();
				OnDraw(LastDraw);
			}
			if (this is ViewGroup group)
			{
				for (int i = 0; i < group.ChildCount; i++)
				{
					group.GetChildAt(i).LayIn(width, height);
				}
			}
		}

		static int Size(string value)
		{
			return value == null || value == "wrap_content" ? -2 : value == "match_parent" || value == "fill_parent" ? -1 : (int)Resources.Dimension(value);
		}

		public static class MeasureSpec
		{
			public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
			{
				return (size & 0x3FFFFFFF) | (int)mode;
			}

			public static int GetSize(int measureSpec)
			{
				return measureSpec & 0x3FFFFFFF;
			}
		}
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public int ChildCount { get { return children.Count; } }

		public View GetChildAt(int index)
		{
			return index >= 0 && index < children.Count ? children[index] : null;
		}

		public void AddView(View child)
		{
			child.Parent?.RemoveView(child);
			children.Add(child);
			child.Parent = this;
			Host.RequestLayout();
		}

		public void RemoveView(View view)
		{
			children.Remove(view);
			view.Parent = null;
		}

		public void RemoveAllViews()
		{
			children.ToList().ForEach(RemoveView);
		}

		internal override View Find(int id)
		{
			return base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
		}

		public class LayoutParams : Java.Lang.Object
		{
			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height)
			{
			}

			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }

			public void SetMargins(int left, int top, int right, int bottom)
			{
				LeftMargin = left;
				TopMargin = top;
				RightMargin = right;
				BottomMargin = bottom;
			}
		}
	}

	/// <summary>
	/// Builds a view tree from Resources/layout*/{name}.xml, the name being that of the
	/// Resource.Layout constant: an element names an Android view by its short name, or any view
	/// by its full (or Java) class name, and is made through its (Context, IAttributeSet)
	/// constructor.
	/// </summary>
	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context context;

		LayoutInflater(Context context)
		{
			this.context = context;
		}

		public static LayoutInflater From(Context context)
		{
			return new LayoutInflater(context);
		}

		public View Inflate(int resource, ViewGroup root)
		{
			return Inflate(resource, root, root != null);
		}

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var view = Build(Load(Host.ResourceName("Layout", resource)));
			if (root != null && attachToRoot)
			{
				root.AddView(view);
				return root;
			}
			return view;
		}

		/// <summary>
		/// The file the screen picks: Resources/layout-sw{N}dp-land/ when the screen is in landscape
		/// and at least N dp wide at its smallest and the folder has the layout, else layout/.
		/// </summary>
		static XElement Load(string name)
		{
			string resources = System.IO.Path.Combine(Host.AppDirectory, "Resources");
			string file = Directory.GetDirectories(resources, "layout-sw*dp-land")
				.Where(d => Host.ScreenWidth > Host.ScreenHeight && Stubs.DeviceSettings.SmallestWidthDp >= int.Parse(Regex.Match(System.IO.Path.GetFileName(d), "\\d+").Value))
				.Select(d => System.IO.Path.Combine(d, name + ".xml")).FirstOrDefault(File.Exists);
			return XDocument.Load(file ?? System.IO.Path.Combine(resources, "layout", name + ".xml")).Root;
		}

		View Build(XElement element)
		{
			if (element.Name.LocalName == "include")
			{
				return Build(Load(((string)element.Attribute("layout")).Substring("@layout/".Length)));
			}
			string name = Regex.Replace(element.Name.LocalName, "^com\\.google\\.", "");
			var type = typeof(View).Assembly.GetTypes().Concat(Host.App.GetTypes()).First(t => typeof(View).IsAssignableFrom(t) && (name.Contains('.')
				? string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase)
				: t.Name == name && (t.Namespace == "Android.Widget" || t.Namespace == "Android.Views" || t.Namespace == "Android.Webkit")));
			var view = (View)Activator.CreateInstance(type, context, new XmlAttributes(element));
			foreach (var child in element.Elements())
			{
				((ViewGroup)view).AddView(Build(child));
			}
			return view;
		}
	}

	public interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}

	public class Display : Java.Lang.Object, IWindowManager
	{
		Display IWindowManager.DefaultDisplay { get { return this; } }

		public void GetRectSize(Rect outSize)
		{
			outSize.Set(0, 0, Host.ScreenWidth, Host.ScreenHeight);
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum ImeAction
	{
		Search = 3,
		Done = 6
	}

	public enum HideSoftInputFlags
	{
		None = 0
	}

	/// <summary>There is no on-screen keyboard here: nothing to show or hide.</summary>
	public class InputMethodManager : Java.Lang.Object
	{
		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
		{
			return false;
		}
	}
}
