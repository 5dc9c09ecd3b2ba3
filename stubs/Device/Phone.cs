// Stand-in for the Android device (there is none here): it does the host's part and no more. It
// loads the app, hands it to the Android host stand-in to start, delivers the user's input to the
// views on the screen and lets the UI queue run until idle after each command.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using XF = Xamarin.Forms;

namespace Stubs.Device
{
	/// <summary>
	/// One phone with the app on it. The app keeps static state, so start one phone a process.
	/// Commands: type ID TEXT, tap ID|TEXT, key ID done|search, select ID POSITION|TEXT,
	/// item ID ROW, dialog BUTTON-TEXT, tab TITLE, pull ID, back, screen.
	/// </summary>
	public partial class Phone
	{
		Dictionary<int, string> ids;
		string crash;

		/// <summary>
		/// Gives the app a home folder beside the local storage, loads SkinningTemplate.dll from
		/// this program's folder and starts it. A crash shows on the next screen.
		/// </summary>
		public void Start()
		{
			string home = Path.Combine(Path.GetDirectoryName(DeviceSettings.LocalStorage), "home");
			Directory.CreateDirectory(Path.Combine(home, "Documents"));
			Environment.SetEnvironmentVariable("HOME", home);
			var app = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "SkinningTemplate.dll"));
			ids = app.GetType("VallaVel.Resource+Id").GetFields().Concat(typeof(Android.Resource.Id).GetFields())
				.GroupBy(f => (int)f.GetValue(null))
				.ToDictionary(g => g.Key, g => g.First().Name);
			Run(() => Host.Start(app));
		}

		/// <summary>Runs one command, lets the app settle and returns the screen.</summary>
		public string Do(string command)
		{
			string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string rest = words.Length > 1 ? words[1].Trim() : "";
			string[] args = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string id = args.Length > 0 ? args[0] : "";
			string value = args.Length > 1 ? args[1] : "";
			try
			{
				switch (words.Length == 0 ? "" : words[0])
				{
					case "type": Run(() => Type(Find(id), value)); break;
					case "tap": Run(() => Tap(Find(rest))); break;
					case "key": Run(() => Key(Find(id), value)); break;
					case "select": Run(() => Select(Find(id), value)); break;
					case "item": int row = int.Parse(value); Run(() => Item(Find(id), row)); break;
					case "dialog": Run(() => Press(rest)); break;
					case "tab": Run(() => Tab(rest)); break;
					case "pull": Run(() => Pull(Find(rest))); break;
					case "back": Run(Host.Back); break;
					case "screen": Look(); break;
					default: throw new NotOnScreenException("unknown command: " + command);
				}
			}
			catch (Exception e) when (e is NotOnScreenException || e is FormatException)
			{
				return "? " + e.Message + "\n" + Screen();
			}
			return Screen();
		}

		/// <summary>Runs the action on the UI thread, then the queue until idle; an exception is the app crashing.</summary>
		void Run(Action action)
		{
			try
			{
				action();
				Host.RunUntilIdle();
			}
			catch (NotOnScreenException)
			{
				throw;
			}
			catch (Exception e)
			{
				crash = (crash == null ? "" : crash + "\n") + "CRASH " + e;
			}
		}

		/// <summary>
		/// A person looking at the screen gives timed work (a Task.Delay, a timer) a moment the
		/// idle check cannot see: the queue runs until it has been quiet for two seconds.
		/// </summary>
		void Look()
		{
			var quiet = Host.QuietPeriod;
			Host.QuietPeriod = TimeSpan.FromSeconds(2);
			Run(() => { });
			Host.QuietPeriod = quiet;
		}

		static void Type(object target, string text)
		{
			if (target is TextView view)
			{
				view.Text = text;
			}
			else if (target is XF.InputView input)
			{
				input.Text = text;
			}
			else
			{
				throw new NotOnScreenException("not a text field");
			}
		}

		static void Tap(object target)
		{
			if (target is View view)
			{
				view.PerformClick();
			}
			else if (target is XF.Button button)
			{
				((XF.IButtonController)button).SendClicked();
			}
			else if (target is XF.View forms && forms.GestureRecognizers.OfType<XF.TapGestureRecognizer>().FirstOrDefault() is XF.TapGestureRecognizer tap)
			{
				tap.SendTapped(forms);
			}
			else
			{
				throw new NotOnScreenException("nothing to tap");
			}
		}

		static void Key(object target, string key)
		{
			if (target is TextView view)
			{
				view.OnEditorAction(key == "search" ? ImeAction.Search : ImeAction.Done);
			}
			else if (target is XF.Entry entry)
			{
				((XF.IEntryController)entry).SendCompleted();
			}
			else
			{
				throw new NotOnScreenException("not a text field");
			}
		}

		static void Select(object target, string choice)
		{
			if (target is Spinner spinner)
			{
				var options = Enumerable.Range(0, spinner.Adapter?.Count ?? 0).Select(i => string.Join(" | ", Texts(spinner.Adapter.GetView(i, null, spinner)))).ToList();
				spinner.SetSelection(Position(choice, options));
			}
			else if (target is XF.Picker picker)
			{
				picker.SelectedIndex = Position(choice, picker.Items);
			}
			else
			{
				throw new NotOnScreenException("not a spinner");
			}
		}

		/// <summary>The option with that text, else the position that number gives.</summary>
		static int Position(string choice, IList<string> options)
		{
			int position = options.ToList().FindIndex(o => string.Equals(o, choice, StringComparison.OrdinalIgnoreCase));
			position = position < 0 && int.TryParse(choice, out int n) ? n : position;
			if (position < 0 || position >= options.Count)
			{
				throw new NotOnScreenException("no option " + choice);
			}
			return position;
		}

		static void Item(object target, int row)
		{
			if (target is ListView list && row >= 0 && row < (list.Adapter?.Count ?? 0))
			{
				int position = list.HeaderViewsCount + row;
				list.PerformItemClick(list.GetChildAt(position), position, list.Adapter.GetItemId(row));
			}
			else if (target is XF.ListView forms && row >= 0 && row < forms.TemplatedItems.Count)
			{
				forms.NotifyRowTapped(row, null);
			}
			else
			{
				throw new NotOnScreenException("no row " + row);
			}
		}

		/// <summary>A swipe down on a list that refreshes when pulled.</summary>
		static void Pull(object target)
		{
			if (!(target is XF.ListView list) || !list.IsPullToRefreshEnabled)
			{
				throw new NotOnScreenException("nothing to pull");
			}
			list.BeginRefresh();
		}

		void Press(string text)
		{
			var button = Dialogs().LastOrDefault()?.Buttons.FirstOrDefault(b => string.Equals(b.Text, text, StringComparison.OrdinalIgnoreCase));
			if (button == null)
			{
				throw new NotOnScreenException("no dialog button " + text);
			}
			button.PerformClick();
		}

		void Tab(string title)
		{
			var tabs = Walk(Host.CurrentActivity).Targets.Select(t => t.Item).OfType<TabLayout>().FirstOrDefault();
			var tab = tabs == null ? null : Enumerable.Range(0, tabs.TabCount).Select(tabs.GetTabAt).FirstOrDefault(t => string.Equals(t.Text, title, StringComparison.OrdinalIgnoreCase));
			if (tab == null)
			{
				throw new NotOnScreenException("no tab " + title);
			}
			tab.Select();
		}

		/// <summary>
		/// A visible view or Forms element with this id name, else this text (or hint), a Forms
		/// label last, else the first of this type; while a dialog shows, only in the top dialog.
		/// </summary>
		object Find(string key)
		{
			if (key.Length == 0)
			{
				throw new NotOnScreenException("no view named");
			}
			var top = Dialogs().LastOrDefault();
			var targets = (top == null ? Walk(Host.CurrentActivity) : Walk(top)).Targets;
			var found = targets.FirstOrDefault(t => string.Equals(t.Name, key, StringComparison.OrdinalIgnoreCase)).Item
				?? targets.Where(t => t.Texts.Any(s => string.Equals(s, key, StringComparison.OrdinalIgnoreCase))).OrderBy(t => t.Item is XF.Label).FirstOrDefault().Item
				?? targets.FirstOrDefault(t => t.Item.GetType().Name == key).Item;
			if (found == null)
			{
				throw new NotOnScreenException("no view " + key + (top == null ? " on the screen" : " in the dialog"));
			}
			return found;
		}

		class NotOnScreenException : Exception
		{
			public NotOnScreenException(string message) : base(message)
			{
			}
		}
	}
}
