// Stand-in for the Android host (Mono.Android, not served here): the part of Android that runs an
// app - its process start, the activity back stack, the UI thread's message queue and what the
// screen holds (dialogs, toasts, a snackbar, intents handed to other apps). The device program
// drives it through this class.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Widget;
using Android.Runtime;
using Stubs;

namespace Android.App
{
	public static class Host
	{
		static readonly UiLoop loop = new UiLoop();
		static readonly List<Activity> stack = new List<Activity>();
		static Thread uiThread;
		static Dictionary<string, Dictionary<int, string>> names;
		static bool layoutPending;

		/// <summary>The app assembly; its folder holds the copied Resources/ and Assets/.</summary>
		public static Assembly App { get; private set; }
		public static Application Application { get; private set; }

		/// <summary>The back stack, bottom first.</summary>
		public static IReadOnlyList<Activity> Activities { get { return stack; } }
		public static Activity CurrentActivity { get { return stack.Count == 0 ? null : stack[stack.Count - 1]; } }

		/// <summary>Dialogs showing, the top one last.</summary>
		public static List<Dialog> Dialogs { get; } = new List<Dialog>();
		/// <summary>Toasts shown since the device last cleared the list.</summary>
		public static List<Toast> Toasts { get; } = new List<Toast>();
		public static Android.Support.Design.Widget.Snackbar Snackbar { get; internal set; }
		/// <summary>Intents no activity of the app answers (a browser, mail or phone app would).</summary>
		public static List<Intent> ExternalIntents { get; } = new List<Intent>();

		/// <summary>How long the queue must stay empty, with no work pending, to count as idle.</summary>
		public static TimeSpan QuietPeriod { get; set; } = TimeSpan.FromMilliseconds(100);

		internal static string AppDirectory { get { return Path.GetDirectoryName(App.Location); } }
		internal static bool IsUiThread { get { return Thread.CurrentThread == uiThread; } }
		internal static int ScreenWidth { get { return DeviceSettings.ScreenWidthPixels; } }
		internal static int ScreenHeight { get { return DeviceSettings.ScreenHeightPixels; } }

		/// <summary>
		/// Starts the app as Android does: the calling thread becomes the UI thread, the
		/// [Application] class is created and its OnCreate runs, then the MainLauncher activity is
		/// started and the queue runs until idle.
		/// </summary>
		public static void Start(Assembly app)
		{
			App = app;
			uiThread = Thread.CurrentThread;
			SynchronizationContext.SetSynchronizationContext(loop);
			DiagnosticListener.AllListeners.Subscribe(new HttpWatch());

			var types = app.GetTypes();
			var applicationType = types.First(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
			Application = applicationType.GetConstructor(new[] { typeof(IntPtr), typeof(JniHandleOwnership) }) != null
				? (Application)Activator.CreateInstance(applicationType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
				: (Application)Activator.CreateInstance(applicationType);
			Application.OnCreate();

			var launcher = types.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Application.StartActivity(new Intent(Application, launcher));
			RunUntilIdle();
		}

		/// <summary>Queues work on the UI thread.</summary>
		public static void Post(Action action)
		{
			loop.Post(_ => action(), null);
		}

		/// <summary>
		/// Runs the UI queue until it stays empty for QuietPeriod with no async void handler and no
		/// HTTP request outstanding, or until max (10 s by default) has passed. An exception thrown
		/// by queued work (the app crashing) comes out of here.
		/// </summary>
		public static void RunUntilIdle(TimeSpan? max = null)
		{
			var deadline = DateTime.UtcNow + (max ?? TimeSpan.FromSeconds(10));
			var quietSince = DateTime.UtcNow;
			while (DateTime.UtcNow < deadline)
			{
				if (loop.RunOne())
				{
					quietSince = DateTime.UtcNow;
					continue;
				}
				if (loop.Operations > 0 || HttpWatch.InFlight > 0)
				{
					quietSince = DateTime.UtcNow;
				}
				else if (DateTime.UtcNow - quietSince >= QuietPeriod)
				{
					return;
				}
				loop.Wait(10);
			}
		}

		/// <summary>The back key: closes the top dialog (unless it is not cancelable), or goes to the activity's OnBackPressed.</summary>
		public static void Back()
		{
			if (Dialogs.Count > 0)
			{
				if (Dialogs[Dialogs.Count - 1].Cancelable)
				{
					Dialogs[Dialogs.Count - 1].Dismiss();
				}
			}
			else
			{
				CurrentActivity?.OnBackPressed();
			}
		}

		internal static void StartActivity(Intent intent)
		{
			if (intent.ComponentType == null)
			{
				ExternalIntents.Add(intent);
				return;
			}
			Post(() => Launch(intent));
		}

		static void Launch(Intent intent)
		{
			var covered = stack.ToList();
			CurrentActivity?.MoveTo(Activity.Paused);
			var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
			activity.Intent = intent;
			stack.Add(activity);
			activity.MoveTo(Activity.Resumed);
			if ((intent.Flags & ActivityFlags.ClearTask) != 0)
			{
				covered.Reverse();
				covered.ForEach(Close);
			}
			else if (covered.Count > 0)
			{
				covered[covered.Count - 1].MoveTo(Activity.Stopped);
			}
		}

		internal static void Finish(Activity activity)
		{
			Post(() => Close(activity));
		}

		static void Close(Activity activity)
		{
			if (!stack.Contains(activity))
			{
				return;
			}
			bool top = activity == CurrentActivity;
			activity.MoveTo(Activity.Paused);
			stack.Remove(activity);
			if (top)
			{
				CurrentActivity?.MoveTo(Activity.Resumed);
			}
			activity.MoveTo(Activity.Destroyed);
			Dialogs.RemoveAll(d => d.Context == activity);
		}

		/// <summary>Lays in views added since the last pass and draws the ones invalidated.</summary>
		internal static void RequestLayout()
		{
			if (layoutPending)
			{
				return;
			}
			layoutPending = true;
			Post(() =>
			{
				layoutPending = false;
				foreach (var activity in stack.ToList())
				{
					activity.Content.LayIn(ScreenWidth, ScreenHeight);
				}
				foreach (var dialog in Dialogs.ToList())
				{
					dialog.CustomView?.LayIn(ScreenWidth, ScreenHeight);
				}
			});
		}

		/// <summary>The name of the app's Resource.{kind} constant with this value.</summary>
		internal static string ResourceName(string kind, int id)
		{
			if (names == null)
			{
				var resource = App.GetTypes().First(t => t.Name == "Resource" && !t.IsNested);
				names = resource.GetNestedTypes().ToDictionary(t => t.Name, t => t.GetFields(BindingFlags.Public | BindingFlags.Static)
					.Where(f => f.FieldType == typeof(int))
					.GroupBy(f => (int)f.GetValue(null))
					.ToDictionary(g => g.Key, g => g.First().Name));
			}
			return kind == null
				? names.Values.Select(map => map.TryGetValue(id, out string any) ? any : null).FirstOrDefault(n => n != null)
				: names.TryGetValue(kind, out var byId) && byId.TryGetValue(id, out string name) ? name : null;
		}

		/// <summary>The value of Resource.{kind}.{name}, or -1 (no id) when there is none.</summary>
		internal static int ResourceId(string kind, string name)
		{
			ResourceName(kind, 0);
			return names.TryGetValue(kind, out var byId) ? byId.FirstOrDefault(p => p.Value == name, new KeyValuePair<int, string>(-1, null)).Key : -1;
		}

		/// <summary>The UI thread's message queue; awaits on the UI thread resume through it.</summary>
		sealed class UiLoop : SynchronizationContext
		{
			readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
			int operations;

			internal int Operations { get { return Volatile.Read(ref operations); } }

			public override void Post(SendOrPostCallback d, object state)
			{
				lock (queue)
				{
					queue.Enqueue((d, state));
					Monitor.PulseAll(queue);
				}
			}

			public override SynchronizationContext CreateCopy()
			{
				return this;
			}

			/// <summary>An async void method started on the UI thread counts as pending work.</summary>
			public override void OperationStarted()
			{
				Interlocked.Increment(ref operations);
			}

			public override void OperationCompleted()
			{
				Interlocked.Decrement(ref operations);
			}

			internal bool RunOne()
			{
				(SendOrPostCallback d, object state) item;
				lock (queue)
				{
					if (queue.Count == 0)
					{
						return false;
					}
					item = queue.Dequeue();
				}
				item.d(item.state);
				return true;
			}

			internal void Wait(int milliseconds)
			{
				lock (queue)
				{
					if (queue.Count == 0)
					{
						Monitor.Wait(queue, milliseconds);
					}
				}
			}
		}

		/// <summary>Counts HTTP requests in flight, from the events HttpClient writes.</summary>
		sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
		{
			static int inFlight;

			internal static int InFlight { get { return Volatile.Read(ref inFlight); } }

			public void OnNext(DiagnosticListener listener)
			{
				if (listener.Name == "HttpHandlerDiagnosticListener")
				{
					listener.Subscribe(this, name => name == "System.Net.Http.Request" || name == "System.Net.Http.Response");
				}
			}

			public void OnNext(KeyValuePair<string, object> e)
			{
				if (e.Key == "System.Net.Http.Request")
				{
					Interlocked.Increment(ref inFlight);
				}
				else if (e.Key == "System.Net.Http.Response")
				{
					Interlocked.Decrement(ref inFlight);
				}
			}

			public void OnError(Exception error)
			{
			}

			public void OnCompleted()
			{
			}
		}
	}
}
