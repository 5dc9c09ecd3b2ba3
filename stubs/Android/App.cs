// Stand-in for the Android host (Mono.Android, not served here): the application, activities with
// their lifecycle, dialogs, services and notification channels.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	/// <summary>
	/// An empty attribute here, unlike Xamarin.Android's, which carries properties such as Label,
	/// Icon and Theme.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public bool MainLauncher { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; }
	}

	public class Application : Context
	{
		readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

		public Application()
		{
			Context = this;
		}

		/// <summary>
		/// Both arguments are ignored here; in Xamarin.Android this constructor wraps an existing
		/// Java object handle.
		/// </summary>
		public Application(IntPtr javaReference, JniHandleOwnership transfer) : this()
		{
		}

		public static Context Context { get; private set; }

		public virtual void OnCreate()
		{
		}

		public virtual void OnTerminate()
		{
		}

		public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
		{
			callbacks.Add(callback);
		}

		public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
		{
			callbacks.Remove(callback);
		}

		internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
		{
			callbacks.ToList().ForEach(call);
		}

		public interface IActivityLifecycleCallbacks
		{
			void OnActivityCreated(Activity activity, Bundle savedInstanceState);
			void OnActivityDestroyed(Activity activity);
			void OnActivityPaused(Activity activity);
			void OnActivityResumed(Activity activity);
			void OnActivitySaveInstanceState(Activity activity, Bundle outState);
			void OnActivityStarted(Activity activity);
			void OnActivityStopped(Activity activity);
		}
	}

	public class Activity : Context
	{
		internal const int Destroyed = 0;
		internal const int Stopped = 1;
		internal const int Paused = 2;
		internal const int Resumed = 3;

		int level;
		bool stopped;
		bool destroyed;

		public Activity()
		{
			Content = new FrameLayout(this) { Id = Android.Resource.Id.Content };
			Fragments = new Android.Support.V4.App.FragmentManager(this);
		}

		/// <summary>The window's content frame; SetContentView puts the layout in it.</summary>
		internal FrameLayout Content { get; }
		internal Android.Support.V4.App.FragmentManager Fragments { get; }
		/// <summary>Stopped, Paused or Resumed; 0 before OnCreate and once destroyed.</summary>
		internal int Level { get { return destroyed ? 0 : level; } }

		public Intent Intent { get; set; }
		public string Title { get; set; }
		public Application Application { get { return Host.Application; } }
		public Context BaseContext { get { return this; } }
		public View CurrentFocus { get; internal set; }
		public LayoutInflater LayoutInflater { get { return LayoutInflater.From(this); } }
		public IWindowManager WindowManager { get; } = new Display();

		public void SetContentView(int layoutResID)
		{
			Content.RemoveAllViews();
			LayoutInflater.Inflate(layoutResID, Content, true);
		}

		public void SetContentView(View view)
		{
			Content.RemoveAllViews();
			Content.AddView(view);
		}

		public View FindViewById(int id)
		{
			return Content.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		/// <summary>Runs at once on the UI thread, else is queued there.</summary>
		public void RunOnUiThread(Action action)
		{
			if (Host.IsUiThread)
			{
				action();
			}
			else
			{
				Host.Post(action);
			}
		}

		/// <summary>Nothing is drawn, so a theme changes nothing here.</summary>
		public void SetTheme(int resid)
		{
		}

		public virtual void Finish()
		{
			Host.Finish(this);
		}

		public virtual void OnBackPressed()
		{
			Finish();
		}

		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
		}

		/// <summary>
		/// Nothing here checks that overrides call the base method, whereas Android throws
		/// SuperNotCalledException when a lifecycle override skips it.
		/// </summary>
		protected virtual void OnCreate(Bundle savedInstanceState)
		{
			Application.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
		}

		protected virtual void OnRestart()
		{
		}

		protected virtual void OnStart()
		{
			Application.Dispatch(c => c.OnActivityStarted(this));
		}

		protected virtual void OnResume()
		{
			Application.Dispatch(c => c.OnActivityResumed(this));
		}

		protected virtual void OnPause()
		{
			Application.Dispatch(c => c.OnActivityPaused(this));
		}

		protected virtual void OnStop()
		{
			Application.Dispatch(c => c.OnActivityStopped(this));
		}

		protected virtual void OnDestroy()
		{
			Application.Dispatch(c => c.OnActivityDestroyed(this));
		}

		/// <summary>
		/// Runs the lifecycle up to Resumed/Paused/Stopped or down to Destroyed, the fragments
		/// following the activity (after it on the way up, before it on the way down).
		/// </summary>
		internal void MoveTo(int target)
		{
			while (level < target && !destroyed)
			{
				level++;
				if (level == Stopped)
				{
					// OnCreate always gets a null bundle here, while Android passes the saved
					// state when an activity is recreated.
					OnCreate(null);
				}
				else if (level == Paused)
				{
					if (stopped)
					{
						OnRestart();
					}
					OnStart();
				}
				else
				{
					OnResume();
				}
				Fragments.Dispatch(level + 1);
			}
			while (level > target)
			{
				Fragments.Dispatch(level == Stopped ? 0 : level);
				if (level == Resumed)
				{
					OnPause();
				}
				else if (level == Paused)
				{
					stopped = true;
					OnStop();
				}
				else
				{
					destroyed = true;
					OnDestroy();
				}
				level--;
			}
		}
	}

	/// <summary>
	/// An empty class here; Android's Service has its own lifecycle (OnCreate, OnStartCommand,
	/// OnBind, OnDestroy), none of which exists in this stub.
	/// </summary>
	public class Service : Context
	{
	}

	public class Dialog : Java.Lang.Object
	{
		public Dialog(Context context)
		{
			Context = context;
		}

		public Context Context { get; }
		public bool IsShowing { get { return Host.Dialogs.Contains(this); } }
		public string Title { get; internal set; }
		/// <summary>The view given to the dialog (SetView), if any.</summary>
		public View CustomView { get; internal set; }
		/// <summary>Whether the back key closes the dialog.</summary>
		public bool Cancelable { get; internal set; } = true;

		public void SetTitle(string title)
		{
			Title = title;
		}

		public void Show()
		{
			if (!IsShowing)
			{
				Host.Dialogs.Add(this);
				Host.RequestLayout();
			}
		}

		public void Dismiss()
		{
			Host.Dialogs.Remove(this);
		}
	}

	public class AlertDialog : Dialog
	{
		readonly SortedDictionary<int, Button> buttons = new SortedDictionary<int, Button>();

		public AlertDialog(Context context) : base(context)
		{
		}

		public string Message { get; internal set; }
		/// <summary>The buttons as Android lays them out: neutral, negative, positive.</summary>
		public IEnumerable<Button> Buttons { get { return buttons.Values; } }

		public void SetMessage(string message)
		{
			Message = message;
		}

		public Button GetButton(int whichButton)
		{
			buttons.TryGetValue(whichButton, out var button);
			return button;
		}

		/// <summary>A button calls its listener, then closes the dialog.</summary>
		internal void AddButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
		{
			var button = new Button(Context) { Text = text };
			button.Click += (sender, e) =>
			{
				handler?.Invoke(this, new DialogClickEventArgs(which));
				Dismiss();
			};
			buttons[which] = button;
		}

		public class Builder : AlertDialogBuilder<Builder, AlertDialog>
		{
			public Builder(Context context) : base(context)
			{
			}

			/// <summary>
			/// The theme id is ignored here, whereas Android builds the dialog with that theme.
			/// </summary>
			public Builder(Context context, int themeResId) : base(context)
			{
			}

			protected override AlertDialog NewDialog(Context context)
			{
				return new AlertDialog(context);
			}
		}
	}

	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Context context) : base(context)
		{
		}
	}

	/// <summary>The builder both AlertDialog kinds (platform and support) share.</summary>
	public abstract class AlertDialogBuilder<TBuilder, TDialog> : Java.Lang.Object
		where TBuilder : AlertDialogBuilder<TBuilder, TDialog> where TDialog : AlertDialog
	{
		readonly Context context;
		readonly List<(int, string, EventHandler<DialogClickEventArgs>)> buttons = new List<(int, string, EventHandler<DialogClickEventArgs>)>();
		string title;
		string message;
		View view;
		bool cancelable = true;

		protected AlertDialogBuilder(Context context)
		{
			this.context = context;
		}

		protected abstract TDialog NewDialog(Context context);

		public TBuilder SetTitle(string title)
		{
			this.title = title;
			return (TBuilder)this;
		}

		public TBuilder SetTitle(int titleId)
		{
			return SetTitle(context.GetString(titleId));
		}

		public TBuilder SetMessage(string message)
		{
			this.message = message;
			return (TBuilder)this;
		}

		public TBuilder SetMessage(int messageId)
		{
			return SetMessage(context.GetString(messageId));
		}

		public TBuilder SetView(View view)
		{
			this.view = view;
			return (TBuilder)this;
		}

		public TBuilder SetCancelable(bool cancelable)
		{
			this.cancelable = cancelable;
			return (TBuilder)this;
		}

		public TBuilder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
		{
			buttons.Add(((int)DialogButtonType.Positive, text, handler));
			return (TBuilder)this;
		}

		public TBuilder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler)
		{
			return SetPositiveButton(context.GetString(textId), handler);
		}

		public TBuilder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
		{
			buttons.Add(((int)DialogButtonType.Negative, text, handler));
			return (TBuilder)this;
		}

		public TBuilder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
		{
			buttons.Add(((int)DialogButtonType.Neutral, text, handler));
			return (TBuilder)this;
		}

		public TDialog Create()
		{
			var dialog = NewDialog(context);
			dialog.Title = title;
			dialog.Message = message;
			dialog.CustomView = view;
			dialog.Cancelable = cancelable;
			buttons.ForEach(b => dialog.AddButton(b.Item1, b.Item2, b.Item3));
			return dialog;
		}

		public TDialog Show()
		{
			var dialog = Create();
			dialog.Show();
			return dialog;
		}
	}

	/// <summary>
	/// Only the default level is defined here; Android also has other levels such as Low and High.
	/// </summary>
	public enum NotificationImportance
	{
		Default = 3
	}

	public class NotificationChannel : Java.Lang.Object
	{
		public NotificationChannel(string id, string name, NotificationImportance importance)
		{
			Id = id;
			Name = name;
			Importance = importance;
		}

		public string Id { get; }
		public string Name { get; }
		public NotificationImportance Importance { get; }
		public string Description { get; set; }
	}

	public class NotificationManager : Java.Lang.Object
	{
		internal Dictionary<string, NotificationChannel> Channels { get; } = new Dictionary<string, NotificationChannel>();

		/// <summary>
		/// A channel with an existing id replaces the stored one outright here, whereas Android
		/// keeps the existing channel and updates only its name and description.
		/// </summary>
		public void CreateNotificationChannel(NotificationChannel channel)
		{
			Channels[channel.Id] = channel;
		}
	}
}
