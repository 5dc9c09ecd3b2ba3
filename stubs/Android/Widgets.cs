// Stand-in for the Android host (Mono.Android, not served here): the widgets. They keep their state
// and raise their events where Android does: Click on a tap (PerformClick), AfterTextChanged with
// an editable when the text changes, EditorAction on a key (OnEditorAction), ItemSelected when a
// spinner's selection changes, ItemClick on a list row (PerformItemClick).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context)
		{
		}

		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	/// <summary>
	/// Children are not arranged in this stub. Each is laid in at the whole screen's size at the
	/// same place, whereas Android stacks them along the layout's orientation.
	/// </summary>
	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}

		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class TextView : View
	{
		string text = "";

		public TextView(Context context) : base(context)
		{
		}

		public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{
		}

		public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			text = ((XmlAttributes)attrs).AndroidValue("text") ?? "";
			Hint = ((XmlAttributes)attrs).AndroidValue("hint");
		}

		protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>Setting the text (or editing it through the editable) raises AfterTextChanged.</summary>
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value ?? "";
				AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Editable(this)));
			}
		}

		public ICharSequence TextFormatted
		{
			get { return new Java.Lang.String(text); }
			set { Text = value?.ToString(); }
		}

		public string Hint { get; set; }
		public PaintFlags PaintFlags { get; set; }
		public int CurrentTextColor { get; private set; }
		public ICharSequence ErrorFormatted { get; private set; }

		public string Error
		{
			get { return ErrorFormatted?.ToString(); }
			set { SetError(value, null); }
		}

		public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
		public event EventHandler<EditorActionEventArgs> EditorAction;

		public void SetError(string error, Drawable icon)
		{
			SetError(error == null ? null : new Java.Lang.String(error), icon);
		}

		public virtual void SetError(ICharSequence error, Drawable icon)
		{
			ErrorFormatted = error;
		}

		/// <summary>Nothing is drawn, so there are no compound drawables to keep.</summary>
		public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom)
		{
		}

		public void SetTextColor(Color color)
		{
			CurrentTextColor = color.ToArgb();
		}

		/// <summary>The keyboard's action key (Done, Search) pressed in this field.</summary>
		public void OnEditorAction(ImeAction actionCode)
		{
			EditorAction?.Invoke(this, new EditorActionEventArgs(actionCode));
		}

		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(ImeAction actionId)
			{
				ActionId = actionId;
			}

			public ImeAction ActionId { get; }
			public bool Handled { get; set; }
		}

		/// <summary>The text as an editable: each edit changes the view's text.</summary>
		class Editable : Java.Lang.Object, IEditable
		{
			readonly TextView view;

			internal Editable(TextView view)
			{
				this.view = view;
			}

			public IEditable Append(char text)
			{
				view.Text += text;
				return this;
			}

			public void Clear()
			{
				view.Text = "";
			}

			public override string ToString()
			{
				return view.text;
			}
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context)
		{
		}

		public Button(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}
	}

	public class CompoundButton : Button
	{
		public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Checked = ((XmlAttributes)attrs).AndroidValue("checked") == "true";
		}

		/// <summary>
		/// Setting it raises no event in this stub, whereas Android's CompoundButton tells its
		/// checked-change listener.
		/// </summary>
		public bool Checked { get; set; }

		public void Toggle()
		{
			Checked = !Checked;
		}

		/// <summary>A tap toggles the box, then calls the click listeners.</summary>
		public override bool PerformClick()
		{
			Toggle();
			return base.PerformClick();
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class ImageView : View
	{
		/// <summary>
		/// The layout's android:src is not read in this stub, so Drawable stays null until
		/// SetImageResource, whereas Android's ImageView shows that image from the start.
		/// </summary>
		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public Drawable Drawable { get; private set; }

		public void SetImageResource(int resId)
		{
			Drawable = new Drawable(resId);
		}
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public interface IAdapter
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
	}

	public interface IListAdapter : IAdapter
	{
	}

	public interface ISpinnerAdapter : IAdapter
	{
		View GetDropDownView(int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		/// <summary>Raised by NotifyDataSetChanged; the view showing the adapter rebuilds its rows.</summary>
		internal event Action Changed;

		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			return GetView(position, convertView, parent);
		}

		public void NotifyDataSetChanged()
		{
			Changed?.Invoke();
		}
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }

		public override Java.Lang.Object GetItem(int position)
		{
			return Java.Lang.Object.Wrap(this[position]);
		}
	}

	/// <summary>Shows each item's text in a view inflated from a layout whose root is a TextView.</summary>
	public class ArrayAdapter : BaseAdapter
	{
		readonly Context context;
		readonly int resource;
		readonly IList<object> objects;
		int dropDownResource;

		public ArrayAdapter(Context context, int resource, IList<object> objects)
		{
			this.context = context;
			this.resource = dropDownResource = resource;
			this.objects = objects;
		}

		public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId)
		{
			return new ArrayAdapter(context, textViewResId, context.Resources.GetStringArray(textArrayResId).ToList<object>());
		}

		public override int Count { get { return objects.Count; } }

		public void SetDropDownViewResource(int resource)
		{
			dropDownResource = resource;
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return Java.Lang.Object.Wrap(objects[position]);
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			return Bind(convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false), position);
		}

		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			return Bind(convertView ?? LayoutInflater.From(context).Inflate(dropDownResource, parent, false), position);
		}

		View Bind(View view, int position)
		{
			((TextView)view).Text = objects[position]?.ToString();
			return view;
		}
	}

	public abstract class AdapterView : ViewGroup
	{
		protected AdapterView(Context context) : base(context)
		{
		}

		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;

		public bool PerformItemClick(View view, int position, long id)
		{
			ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
			return ItemClick != null;
		}

		internal void OnItemSelected(View view, int position, long id)
		{
			ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, id));
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
			{
				Parent = parent;
				View = view;
				Position = position;
				Id = id;
			}

			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemSelectedEventArgs : ItemClickEventArgs
		{
			public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
			{
			}
		}
	}

	/// <summary>Its children are the header views, a view per adapter row, then the footer views.</summary>
	public class ListView : AdapterView
	{
		readonly List<View> headers = new List<View>();
		readonly List<View> footers = new List<View>();
		IListAdapter adapter;

		public ListView(Context context) : base(context)
		{
		}

		public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public IListAdapter Adapter
		{
			get
			{
				// Returns the adapter as it was set even when there are headers or footers,
				// whereas Android then returns it wrapped in a HeaderViewListAdapter.
				return adapter;
			}
			set
			{
				if (adapter is BaseAdapter old)
				{
					old.Changed -= Rebuild;
				}
				adapter = value;
				if (adapter is BaseAdapter added)
				{
					added.Changed += Rebuild;
				}
				Rebuild();
			}
		}

		public int HeaderViewsCount { get { return headers.Count; } }
		public Drawable Divider { get; set; }
		public int DividerHeight { get; set; }
		public Color CacheColorHint { get; set; }

		/// <summary>Nothing is drawn, so there is no selector to show.</summary>
		public void SetSelector(int resID)
		{
		}

		/// <summary>Every row is on the screen here, so there is nothing to scroll.</summary>
		public void SmoothScrollToPositionFromTop(int position, int offset)
		{
		}

		public void AddHeaderView(View v)
		{
			headers.Add(v);
			Rebuild();
		}

		public void AddFooterView(View v)
		{
			footers.Add(v);
			Rebuild();
		}

		void Rebuild()
		{
			RemoveAllViews();
			headers.ForEach(AddView);
			for (int i = 0; i < (adapter?.Count ?? 0); i++)
			{
				// Every row is built at once with a null convertView, whereas Android makes only
				// the rows that fit on screen and hands recycled views back to GetView.
				AddView(adapter.GetView(i, null, this));
			}
			footers.ForEach(AddView);
		}
	}

	/// <summary>
	/// Its one child is the selected item's view. As on Android, ItemSelected comes after the
	/// change (queued), once per change of position, and once for the first item of a new adapter.
	/// </summary>
	public class Spinner : AdapterView
	{
		ISpinnerAdapter adapter;
		int reported = -1;
		bool checkPending;

		public Spinner(Context context) : base(context)
		{
		}

		public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(null)
		{
		}

		public ISpinnerAdapter Adapter
		{
			get
			{
				return adapter;
			}
			set
			{
				adapter = value;
				reported = -1;
				SetSelection(value != null && value.Count > 0 ? 0 : -1);
			}
		}

		public int SelectedItemPosition { get; private set; } = -1;
		public View SelectedView { get { return GetChildAt(0); } }

		public Java.Lang.Object SelectedItem
		{
			get { return HasSelection ? adapter.GetItem(SelectedItemPosition) : null; }
		}

		bool HasSelection { get { return adapter != null && SelectedItemPosition >= 0 && SelectedItemPosition < adapter.Count; } }

		public void SetSelection(int position)
		{
			SelectedItemPosition = position;
			RemoveAllViews();
			if (HasSelection)
			{
				AddView(adapter.GetView(position, null, this));
			}
			if (!checkPending)
			{
				checkPending = true;
				Host.Post(() =>
				{
					checkPending = false;
					if (SelectedItemPosition != reported && HasSelection)
					{
						reported = SelectedItemPosition;
						OnItemSelected(SelectedView, reported, adapter.GetItemId(reported));
					}
				});
			}
		}
	}

	public enum ToastLength
	{
		Short = 0,
		Long = 1
	}

	public class Toast : Java.Lang.Object
	{
		Toast(string text, ToastLength duration)
		{
			Text = text;
			Duration = duration;
		}

		public string Text { get; }
		public ToastLength Duration { get; }

		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			return new Toast(text, duration);
		}

		public void Show()
		{
			// Nothing is displayed in this stub. The toast is only added to Host.Toasts, and the
			// context given to MakeText is not used, whereas Android shows it on screen for the
			// chosen length.
			Host.Toasts.Add(this);
		}
	}
}
