// Stand-in for the Android support libraries (Xamarin.Android.Support.*, not served here):
// support fragments with their lifecycle and transactions, AppCompat activities and their action
// bar, the support AlertDialog, the toolbar, TabLayout and Snackbar.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
	public class FragmentActivity : Activity
	{
		public FragmentManager SupportFragmentManager { get { return Fragments; } }
	}

	public class Fragment : Java.Lang.Object
	{
		int level;
		internal int ContainerId { get; set; }

		public FragmentActivity Activity { get; internal set; }
		public Context Context { get { return Activity; } }
		public Resources Resources { get { return Resources.Instance; } }
		public View View { get; private set; }

		public string GetString(int resId)
		{
			return Resources.GetString(resId);
		}

		public void StartActivity(Intent intent)
		{
			Activity.StartActivity(intent);
		}

		public virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return null;
		}

		public virtual void OnViewCreated(View view, Bundle savedInstanceState)
		{
		}

		public virtual void OnActivityCreated(Bundle savedInstanceState)
		{
		}

		public virtual void OnStart()
		{
		}

		public virtual void OnResume()
		{
		}

		public virtual void OnPause()
		{
		}

		public virtual void OnStop()
		{
		}

		public virtual void OnDestroyView()
		{
		}

		public virtual void OnDestroy()
		{
		}

		public virtual void OnSaveInstanceState(Bundle outState)
		{
		}

		public virtual void OnLowMemory()
		{
		}

		/// <summary>
		/// Steps through the states: 1 created, 2 view created (in its container) and activity
		/// created, 3 started, 4 resumed; and back down to 0, removed.
		/// </summary>
		internal void MoveTo(int target)
		{
			for (; level < target; level++)
			{
				if (level == 0)
				{
					// Each callback gets a null Bundle in this stub, and OnSaveInstanceState is
					// never called. A saved state is never handed back, unlike Android, which
					// passes the state saved before a recreation.
					OnCreate(null);
				}
				else if (level == 1)
				{
					var container = Activity.FindViewById<ViewGroup>(ContainerId);
					View = OnCreateView(Activity.LayoutInflater, container, null);
					if (View != null)
					{
						container.AddView(View);
						OnViewCreated(View, null);
					}
					OnActivityCreated(null);
				}
				else if (level == 2)
				{
					OnStart();
				}
				else
				{
					OnResume();
				}
			}
			for (; level > target; level--)
			{
				if (level == 4)
				{
					OnPause();
				}
				else if (level == 3)
				{
					OnStop();
				}
				else if (level == 2)
				{
					OnDestroyView();
					View?.Parent?.RemoveView(View);
					View = null;
				}
				else
				{
					OnDestroy();
				}
			}
		}
	}

	/// <summary>A fragment whose view holds a ListView with the id @android:id/list.</summary>
	public class ListFragment : Fragment
	{
		IListAdapter adapter;

		public ListView ListView { get { return View?.FindViewById<ListView>(Android.Resource.Id.List); } }

		public IListAdapter ListAdapter
		{
			get
			{
				return adapter;
			}
			set
			{
				// An adapter set before the fragment's view exists is only stored here and never
				// reaches the ListView. The real ListFragment applies a stored adapter once its
				// list view is created.
				adapter = value;
				if (ListView != null)
				{
					ListView.Adapter = value;
				}
			}
		}
	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly Activity activity;
		readonly List<Fragment> added = new List<Fragment>();

		internal FragmentManager(Activity activity)
		{
			this.activity = activity;
		}

		public FragmentTransaction BeginTransaction()
		{
			return new FragmentTransaction(this);
		}

		internal void Dispatch(int level)
		{
			added.ToList().ForEach(f => f.MoveTo(level));
		}

		/// <summary>Removes the fragments in the container, then brings the new one to the activity's state.</summary>
		internal void Replace(int containerViewId, Fragment fragment)
		{
			foreach (var old in added.FindAll(f => f.ContainerId == containerViewId))
			{
				old.MoveTo(0);
				added.Remove(old);
			}
			fragment.Activity = (FragmentActivity)activity;
			fragment.ContainerId = containerViewId;
			added.Add(fragment);
			fragment.MoveTo(activity.Level == 0 ? 0 : activity.Level + 1);
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager manager;
		readonly List<(int, Fragment)> replacements = new List<(int, Fragment)>();

		internal FragmentTransaction(FragmentManager manager)
		{
			this.manager = manager;
		}

		public FragmentTransaction Replace(int containerViewId, Fragment fragment)
		{
			replacements.Add((containerViewId, fragment));
			return this;
		}

		/// <summary>The transaction runs later on the UI thread, as on Android.</summary>
		public int Commit()
		{
			Host.Post(() => replacements.ForEach(r => manager.Replace(r.Item1, r.Item2)));
			return -1;
		}
	}
}

namespace Android.Support.V7.App
{
	public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
	{
		public ActionBar SupportActionBar { get; private set; }

		public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar)
		{
			SupportActionBar = new ActionBar(toolbar);
		}

		public virtual bool OnSupportNavigateUp()
		{
			return false;
		}
	}

	public class ActionBar : Java.Lang.Object
	{
		internal ActionBar(Android.Support.V7.Widget.Toolbar toolbar)
		{
			Toolbar = toolbar;
		}

		internal Android.Support.V7.Widget.Toolbar Toolbar { get; }
		public bool DisplayShowCustomEnabled { get; private set; }
		public bool DisplayHomeAsUpEnabled { get; private set; }
		public int HomeAsUpIndicator { get; private set; }

		public void SetDisplayShowCustomEnabled(bool showCustom)
		{
			DisplayShowCustomEnabled = showCustom;
		}

		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
		{
			DisplayHomeAsUpEnabled = showHomeAsUp;
		}

		public void SetHomeAsUpIndicator(int resId)
		{
			HomeAsUpIndicator = resId;
		}
	}

	public class AlertDialog : Android.App.AlertDialog
	{
		public AlertDialog(Context context) : base(context)
		{
		}

		public new class Builder : AlertDialogBuilder<Builder, AlertDialog>
		{
			public Builder(Context context) : base(context)
			{
			}

			protected override AlertDialog NewDialog(Context context)
			{
				return new AlertDialog(context);
			}
		}
	}
}

namespace Android.Support.V7.Widget
{
	public class Toolbar : ViewGroup
	{
		public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}
}

namespace Android.Support.Design.Widget
{
	public class TabLayout : ViewGroup
	{
		readonly List<Tab> tabs = new List<Tab>();
		Tab selected;

		public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public int TabCount { get { return tabs.Count; } }
		public int SelectedTabPosition { get { return selected == null ? -1 : selected.Position; } }

		public event System.EventHandler<TabSelectedEventArgs> TabSelected;

		public Tab NewTab()
		{
			return new Tab(this);
		}

		public Tab GetTabAt(int index)
		{
			return index >= 0 && index < tabs.Count ? tabs[index] : null;
		}

		/// <summary>The first tab added is selected, without an event; its view joins the layout.</summary>
		public void AddTab(Tab tab)
		{
			tab.Position = tabs.Count;
			tabs.Add(tab);
			if (tab.CustomView != null)
			{
				AddView(tab.CustomView);
			}
			selected = selected ?? tab;
		}

		internal void SelectTab(Tab tab)
		{
			if (tab != selected)
			{
				selected = tab;
				TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
			}
		}

		public class Tab : Java.Lang.Object
		{
			readonly TabLayout parent;

			internal Tab(TabLayout parent)
			{
				this.parent = parent;
			}

			public int Position { get; internal set; }
			public string Text { get; private set; }
			public View CustomView { get; private set; }
			public bool IsSelected { get { return parent.selected == this; } }

			public Tab SetText(string text)
			{
				Text = text;
				return this;
			}

			public Tab SetCustomView(View view)
			{
				CustomView = view;
				return this;
			}

			public void Select()
			{
				parent.SelectTab(this);
			}
		}

		public class TabSelectedEventArgs : System.EventArgs
		{
			public TabSelectedEventArgs(Tab tab)
			{
				Tab = tab;
			}

			public Tab Tab { get; }
		}
	}

	public class Snackbar : Java.Lang.Object
	{
		public const int LengthIndefinite = -2;

		Snackbar(string text, int duration)
		{
			Text = text;
			Duration = duration;
		}

		public string Text { get; }
		public int Duration { get; }

		public static Snackbar Make(View view, string text, int duration)
		{
			return new Snackbar(text, duration);
		}

		public void Show()
		{
			// Show only records the snackbar. The view given to Make and the duration are not
			// acted on, so it stays until Dismiss or another Show. Android, by contrast, hides
			// short and long snackbars after their time.
			Host.Snackbar = this;
		}

		public void Dismiss()
		{
			if (Host.Snackbar == this)
			{
				Host.Snackbar = null;
			}
		}
	}
}
