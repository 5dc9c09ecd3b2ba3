// Stand-in for the Android device (there is none here): its screen, read as text. Each visible
// view is a line indented by depth (unnamed layouts add no line), then the dialogs, toasts, the
// snackbar and the intents handed to other apps; a Forms page shows its elements.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using ZXing.Net.Mobile.Forms;
using XF = Xamarin.Forms;

namespace Stubs.Device
{
	public partial class Phone
	{
		/// <summary>The screen as text; a crash since the last screen comes first, toasts once.</summary>
		public string Screen()
		{
			var lines = new List<string>();
			var activity = Host.CurrentActivity;
			lines.Add(activity == null ? "(no activity)" : activity.GetType().Name + (string.IsNullOrEmpty(activity.Title) ? "" : " " + Quote(activity.Title)));
			try
			{
				lines.AddRange(Walk(activity).Lines);
			}
			catch (Exception e)
			{
				crash = (crash == null ? "" : crash + "\n") + "CRASH while the screen was read " + e;
			}
			if (crash != null)
			{
				lines.Insert(0, crash);
				crash = null;
			}
			foreach (var dialog in Dialogs())
			{
				lines.Add("dialog" + (dialog.Title == null ? "" : " " + Quote(dialog.Title)) + (dialog is ProgressDialog ? " (progress)" : ""));
				if (!string.IsNullOrEmpty(dialog.Message))
				{
					lines.Add("  " + dialog.Message.Replace("\n", "\n  "));
				}
				lines.AddRange(Walk(dialog).Lines);
			}
			// Each toast is listed on one screen read and then dropped, however long it was set to
			// last; on Android a toast stays up for its short or long duration and can be seen on
			// several looks at the screen.
			lines.AddRange(Host.Toasts.Select(t => "toast " + Quote(t.Text)));
			Host.Toasts.Clear();
			if (Host.Snackbar != null)
			{
				lines.Add("snackbar " + Quote(Host.Snackbar.Text));
			}
			lines.AddRange(Host.ExternalIntents.Select(i => "opened outside: " + i.Action + " " + i.Data));
			Host.ExternalIntents.Clear();
			return string.Join("\n", lines);
		}

		static IEnumerable<AlertDialog> Dialogs()
		{
			return Host.Dialogs.OfType<AlertDialog>().Where(d => d.Context == Host.CurrentActivity || !(d.Context is Activity)).ToList();
		}

		Tree Walk(Activity activity)
		{
			var tree = new Tree();
			var content = (ViewGroup)activity?.FindViewById(Android.Resource.Id.Content);
			for (int i = 0; i < (content?.ChildCount ?? 0); i++)
			{
				Walk(content.GetChildAt(i), 1, tree);
			}
			return tree;
		}

		Tree Walk(AlertDialog dialog)
		{
			var tree = new Tree();
			Walk(dialog.CustomView, 1, tree);
			var buttons = dialog.Buttons.ToList();
			if (buttons.Count > 0)
			{
				tree.Add(1, "buttons: " + string.Join(" ", buttons.Select(b => "[" + b.Text + "]")), null, null);
				buttons.ForEach(b => tree.Targets.Add((b, null, new[] { b.Text })));
			}
			return tree;
		}

		void Walk(View view, int depth, Tree tree)
		{
			if (view == null || view.Visibility != ViewStates.Visible)
			{
				return;
			}
			ids.TryGetValue(view.Id, out string name);
			string head = view.GetType().Name + (name == null ? "" : " #" + name);
			var drawn = view.LastDraw?.Texts ?? new List<string>();
			if (drawn.Count > 0)
			{
				head += " drew " + string.Join(" ", drawn.Select(Quote));
			}
			switch (view)
			{
				case FormsPageView page:
					tree.Add(depth, head + " " + page.Page.GetType().Name + (string.IsNullOrEmpty(page.Page.Title) ? "" : " " + Quote(page.Page.Title)), view, name);
					Walk(page.Page, depth + 1, tree, page.Page);
					return;
				case WebView web:
					// Only the web view's URL goes on the text screen; none of the page that a
					// device would display is shown.
					tree.Add(depth, head + " url " + web.Url, view, name);
					return;
				case MapView map:
					var camera = map.Map?.CameraPosition;
					// A device draws the map itself; here the map is reduced to its camera target,
					// its zoom and its markers.
					tree.Add(depth, head + (camera == null ? "" : " camera " + Place(camera.Target) + " zoom " + camera.Zoom.ToString(CultureInfo.InvariantCulture)), view, name);
					foreach (var marker in map.Map?.Markers ?? new List<Marker>())
					{
						tree.Add(depth + 1, "marker " + Quote(marker.Title) + " " + Quote(marker.Snippet) + " at " + Place(marker.Position), marker, null, marker.Title);
					}
					return;
				case TabLayout tabs:
					var titles = Enumerable.Range(0, tabs.TabCount).Select(tabs.GetTabAt).Select(t => t.IsSelected ? "[" + t.Text + "]" : t.Text);
					tree.Add(depth, head + ": " + string.Join(" ", titles), view, name);
					return;
				case Spinner spinner:
					var selected = Texts(spinner.SelectedView);
					string mark = spinner.SelectedView is TextView shown ? Error(shown) : null;
					tree.Add(depth, head + " " + string.Join(" | ", selected.Select(Quote)) + " (position " + spinner.SelectedItemPosition + " of " + (spinner.Adapter?.Count ?? 0) + ")" + (mark == null ? "" : " error " + Quote(mark)), view, name, selected.ToArray());
					return;
				case ListView list:
					int rows = list.Adapter?.Count ?? 0;
					tree.Add(depth, head + " (" + rows + " rows)", view, name);
					for (int i = 0; i < list.ChildCount; i++)
					{
						int row = i - list.HeaderViewsCount;
						if (row >= 0 && row < rows)
						{
							var texts = Texts(list.GetChildAt(i));
							tree.Add(depth + 1, "row " + row + ": " + string.Join(" | ", texts.Select(Quote)), null, null);
							var parts = new Tree();
							Walk(list.GetChildAt(i), 0, parts);
							tree.Targets.AddRange(parts.Targets);
						}
						else
						{
							Walk(list.GetChildAt(i), depth + 1, tree);
						}
					}
					return;
				case TextView text:
					string error = Error(text);
					if (text.Text.Length == 0 && error == null && !(text is EditText) && !(text is Button) && name == null)
					{
						return;
					}
					tree.Add(depth, head + " " + Quote(text.Text)
						+ (text is EditText && !string.IsNullOrEmpty(text.Hint) ? " hint " + Quote(text.Hint) : "")
						+ (text is CompoundButton box ? (box.Checked ? " [x]" : " [ ]") : "")
						+ (error == null ? "" : " error " + Quote(error)), view, name, text.Text, text.Hint);
					return;
				case ViewGroup group:
					var inner = new Tree();
					bool own = name != null || drawn.Count > 0;
					for (int i = 0; i < group.ChildCount; i++)
					{
						Walk(group.GetChildAt(i), own ? depth + 1 : depth, inner);
					}
					if (own && (inner.Lines.Count > 0 || drawn.Count > 0))
					{
						tree.Add(depth, head, view, name);
					}
					tree.Lines.AddRange(inner.Lines);
					tree.Targets.AddRange(inner.Targets);
					return;
			}
			// Images and other plain views with no drawn text give no line (an ImageButton
			// excepted), so pictures that a device would show leave no trace on this screen.
			if (drawn.Count > 0 || view is ImageButton)
			{
				tree.Add(depth, head, view, name, drawn.ToArray());
			}
		}

		/// <summary>A Forms element and its logical children; layouts add no line.</summary>
		static void Walk(XF.Element element, int depth, Tree tree, XF.Page page)
		{
			if (element is XF.VisualElement visual && !visual.IsVisible)
			{
				return;
			}
			string name = page.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(f => ReferenceEquals(f.GetValue(page), element) && element != page)?.Name ?? element.AutomationId;
			string head = element.GetType().Name + (name == null ? "" : " #" + name);
			switch (element)
			{
				case XF.Label label:
					tree.Add(depth, head + " " + Quote(label.Text ?? label.FormattedText?.ToString()), element, name, label.Text);
					return;
				case XF.Button button:
					tree.Add(depth, head + " " + Quote(button.Text) + (button.IsEnabled ? "" : " (disabled)"), element, name, button.Text);
					return;
				case XF.InputView input:
					string placeholder = (input as XF.Entry)?.Placeholder ?? (input as XF.Editor)?.Placeholder;
					tree.Add(depth, head + " " + Quote(input.Text) + (string.IsNullOrEmpty(placeholder) ? "" : " placeholder " + Quote(placeholder)), element, name, input.Text, placeholder);
					return;
				case XF.Picker picker:
					string choice = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : null;
					tree.Add(depth, head + " " + Quote(picker.Title) + " = " + Quote(choice) + " of " + string.Join(", ", picker.Items), element, name, picker.Title);
					return;
				case XF.Switch toggle:
					tree.Add(depth, head + (toggle.IsToggled ? " [x]" : " [ ]"), element, name);
					return;
				case ZXingBarcodeImageView barcode:
					tree.Add(depth, head + " " + barcode.BarcodeFormat + " " + Quote(barcode.BarcodeValue), element, name);
					return;
				case XF.WebView web:
					string source = web.Source is XF.UrlWebViewSource url ? "url " + url.Url : web.Source is XF.HtmlWebViewSource html ? "html " + Quote(html.Html) : "";
					tree.Add(depth, head + " " + source, element, name);
					return;
				case XF.ListView list:
					var cells = list.TemplatedItems;
					tree.Add(depth, head + " (" + cells.Count + " rows)", element, name);
					for (int i = 0; i < cells.Count; i++)
					{
						var texts = Texts(cells[i]);
						tree.Add(depth + 1, "row " + i + ": " + string.Join(" | ", texts.Select(Quote)), null, null);
						tree.Targets.AddRange(Shown(cells[i]).OfType<XF.Button>().Select(b => ((object)b, (string)null, new[] { b.Text })));
					}
					return;
				// Forms images are left out of the text screen, as are their children, though a
				// device would show them.
				case XF.Image _:
					return;
			}
			foreach (var child in ((XF.IElementController)element).LogicalChildren)
			{
				Walk(child, depth, tree, page);
			}
		}

		/// <summary>The texts shown in a view and its visible children.</summary>
		static List<string> Texts(View view)
		{
			var texts = new List<string>();
			if (view == null || view.Visibility != ViewStates.Visible)
			{
				return texts;
			}
			texts.AddRange(view.LastDraw?.Texts ?? new List<string>());
			if (view is TextView text && text.Text.Length > 0)
			{
				texts.Add(text.Text);
			}
			for (int i = 0; view is ViewGroup group && i < group.ChildCount; i++)
			{
				texts.AddRange(Texts(group.GetChildAt(i)));
			}
			return texts;
		}

		/// <summary>The texts shown in a Forms cell or element and its visible children.</summary>
		static List<string> Texts(XF.Element element)
		{
			return Shown(element).SelectMany(e => new[] { (e as XF.Label)?.Text, (e as XF.Button)?.Text, (e as XF.TextCell)?.Text, (e as XF.TextCell)?.Detail })
				.Where(t => !string.IsNullOrEmpty(t)).ToList();
		}

		/// <summary>A Forms cell or element and its visible descendants.</summary>
		static IEnumerable<XF.Element> Shown(XF.Element element)
		{
			if (element is XF.VisualElement visual && !visual.IsVisible)
			{
				return Enumerable.Empty<XF.Element>();
			}
			var children = element is XF.ViewCell cell ? new[] { cell.View } : ((XF.IElementController)element).LogicalChildren.ToArray();
			return new[] { element }.Concat(children.Where(c => c != null).SelectMany(Shown));
		}

		/// <summary>A TextField keeps its own Error, hiding TextView's: the most derived one is read.</summary>
		static string Error(TextView view)
		{
			for (var type = view.GetType(); ; type = type.BaseType)
			{
				var property = type.GetProperty("Error", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (property != null)
				{
					return (string)property.GetValue(view);
				}
			}
		}

		static string Place(LatLng position)
		{
			return position.Latitude.ToString("0.####", CultureInfo.InvariantCulture) + "," + position.Longitude.ToString("0.####", CultureInfo.InvariantCulture);
		}

		static string Quote(string text)
		{
			return text == null ? "-" : "\"" + text.Replace("\n", "\\n") + "\"";
		}

		/// <summary>Screen lines, and what a command can address: item, id name, texts.</summary>
		class Tree
		{
			internal readonly List<string> Lines = new List<string>();
			internal readonly List<(object Item, string Name, string[] Texts)> Targets = new List<(object, string, string[])>();

			internal void Add(int depth, string line, object item, string name, params string[] texts)
			{
				Lines.Add(new string(' ', 2 * depth) + line);
				if (item != null)
				{
					Targets.Add((item, name, texts.Where(t => t != null).ToArray()));
				}
			}
		}
	}
}
