// Stand-in for the Android host (Mono.Android, not served here): contexts, intents, and the app's
// resources and assets, read from the Resources/ and Assets/ folders copied beside the app
// assembly, by the name of the Resource constant asked for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Stubs;

namespace Android
{
	/// <summary>The framework's own resources (android.R).</summary>
	public sealed class Resource
	{
		public sealed class Id
		{
			public const int Content = 16908290;
			public const int List = 16908298;
		}

		public sealed class Color
		{
			public const int Transparent = 17170445;
		}
	}
}

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		public const string LocationService = "location";
		public const string InputMethodService = "input_method";
		public const string NotificationService = "notification";

		static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();

		public Resources Resources { get { return Resources.Instance; } }
		public AssetManager Assets { get; } = new AssetManager();
		public Resources.Theme Theme { get; } = new Resources.Theme();
		public Context ApplicationContext { get { return Application.Context; } }
		public Java.IO.File CacheDir { get { return new Java.IO.File(Directory.CreateDirectory(Path.Combine(DeviceSettings.LocalStorage, "cache")).FullName); } }

		public string GetString(int resId)
		{
			return Resources.GetString(resId);
		}

		public string GetText(int resId)
		{
			return Resources.GetString(resId);
		}

		public virtual void StartActivity(Intent intent)
		{
			Host.StartActivity(intent);
		}

		public Java.Lang.Object GetSystemService(string name)
		{
			lock (services)
			{
				if (!services.TryGetValue(name, out var service))
				{
					service = name == LocationService ? new Android.Locations.LocationManager()
						: name == InputMethodService ? new Android.Views.InputMethods.InputMethodManager()
						: name == NotificationService ? (Java.Lang.Object)new NotificationManager() : null;
					services[name] = service;
				}
				return service;
			}
		}
	}

	[Flags]
	public enum ActivityFlags
	{
		ClearTask = 0x8000,
		NewTask = 0x10000000
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSendto = "android.intent.action.SENDTO";

		public Intent()
		{
		}

		/// <summary>
		/// Only the activity type is kept; the package context is ignored.
		/// </summary>
		public Intent(Context packageContext, Type type)
		{
			ComponentType = type;
		}

		/// <summary>
		/// Such an intent names no component, so Host.StartActivity sends it to ExternalIntents
		/// even when an intent filter of one of the app's activities matches, where Android would
		/// start that activity.
		/// </summary>
		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		/// <summary>The activity class the intent names; null when it is meant for another app.</summary>
		public Type ComponentType { get; }
		public string Action { get; }
		public Android.Net.Uri Data { get; }
		public ActivityFlags Flags { get; private set; }
		public Bundle Extras { get; private set; }

		public Intent PutExtra(string name, string value)
		{
			(Extras = Extras ?? new Bundle()).PutString(name, value);
			return this;
		}

		public string GetStringExtra(string name)
		{
			return Extras?.GetString(name);
		}

		public Intent AddFlags(ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}

	public enum DialogButtonType
	{
		Neutral = -3,
		Negative = -2,
		Positive = -1
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Portrait = 1
	}

	public enum Permission
	{
		Denied = -1,
		Granted = 0
	}
}

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		internal static readonly Resources Instance = new Resources();

		Dictionary<string, XElement> values;

		public Configuration Configuration { get; } = new Configuration();
		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

		public string GetString(int id)
		{
			return Unescape(Lookup("string", Host.ResourceName("String", id)));
		}

		public string[] GetStringArray(int id)
		{
			return Find("array", Host.ResourceName("Array", id)).Elements("item").Select(item => Unescape(Resolve(item.Value))).ToArray();
		}

		public int GetInteger(int id)
		{
			return int.Parse(Lookup("integer", Host.ResourceName("Integer", id)), CultureInfo.InvariantCulture);
		}

		public float GetDimension(int id)
		{
			return Dimension(Lookup("dimen", Host.ResourceName("Dimension", id)));
		}

		/// <summary>
		/// resolveRefs is ignored and only Float is set, 0 when the text is not a plain number;
		/// Android also sets the value's type and data.
		/// </summary>
		public void GetValue(int id, TypedValue outValue, bool resolveRefs)
		{
			string text = Lookup(null, Host.ResourceName(null, id));
			outValue.Float = float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : 0;
		}

		internal int GetColorValue(int id)
		{
			string text = Lookup("color", Host.ResourceName("Color", id)).TrimStart('#');
			uint argb = uint.Parse(text.Length <= 4 ? string.Concat(text.Select(c => new string(c, 2))) : text, NumberStyles.HexNumber);
			return (int)(text.Length == 6 || text.Length == 3 ? argb | 0xFF000000 : argb);
		}

		/// <summary>A size such as "16dp", "14sp" or "3px" in pixels on this screen.</summary>
		internal static float Dimension(string text)
		{
			var match = Regex.Match(text.Trim(), @"^(-?[0-9.]+)\s*([a-z]*)$");
			float number = float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
			// Every unit but px or none, sp included, is scaled by density alone: "12sp" at
			// density 2 gives 24 whatever the font scale, which Android applies to sp.
			return match.Groups[2].Value == "px" || match.Groups[2].Value == "" ? number : (float)(number * DeviceSettings.Density);
		}

		/// <summary>Follows "@type/name" references to the text they name.</summary>
		internal string Resolve(string text)
		{
			var reference = Regex.Match(text ?? "", @"^@([a-z]+)/(\w+)$");
			return reference.Success ? Resolve(Lookup(reference.Groups[1].Value, reference.Groups[2].Value)) : text;
		}

		string Lookup(string type, string name)
		{
			return Resolve(Find(type, name).Value.Trim());
		}

		XElement Find(string type, string name)
		{
			if (values == null)
			{
				values = new Dictionary<string, XElement>();
				// Only Resources/values is read, so no language- or screen-qualified values folder
				// is ever chosen, unlike Android.
				foreach (var file in Directory.GetFiles(Path.Combine(Host.AppDirectory, "Resources", "values"), "*.xml"))
				{
					foreach (var element in XDocument.Load(file).Root.Elements().Where(e => e.Attribute("name") != null))
					{
						string kind = element.Name.LocalName == "item" ? (string)element.Attribute("type") : element.Name.LocalName;
						kind = kind.EndsWith("array") ? "array" : kind;
						values[kind + "/" + (string)element.Attribute("name")] = element;
					}
				}
			}
			var found = values.FirstOrDefault(v => type == null ? v.Key.EndsWith("/" + name) : v.Key == type + "/" + name).Value;
			if (name == null || found == null)
			{
				throw new NotFoundException(type + "/" + name);
			}
			return found;
		}

		/// <summary>Android's string escapes: surrounding quotes, \' \" \n \t \\.</summary>
		static string Unescape(string text)
		{
			if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
			{
				text = text.Substring(1, text.Length - 2);
			}
			return Regex.Replace(text, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);
		}

		public class NotFoundException : Exception
		{
			public NotFoundException(string name) : base("Resource not found: " + name)
			{
			}
		}

		public sealed class Theme : Java.Lang.Object
		{
			public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
			{
				// The theme and default style are ignored, so only attributes set on the element
				// are found, unlike Android.
				return new TypedArray((XmlAttributes)set, attrs);
			}
		}
	}

	public class Configuration : Java.Lang.Object
	{
		public int SmallestScreenWidthDp { get { return DeviceSettings.SmallestWidthDp; } }
	}

	/// <summary>The values of a styleable's attributes on one layout element.</summary>
	public class TypedArray : Java.Lang.Object
	{
		readonly XmlAttributes set;
		readonly int[] attrs;

		internal TypedArray(XmlAttributes set, int[] attrs)
		{
			this.set = set;
			this.attrs = attrs;
		}

		public string GetString(int index)
		{
			string value = set?.Get(Host.ResourceName("Attribute", attrs[index]));
			return value == null ? null : Resources.Instance.Resolve(value);
		}

		public void Recycle()
		{
		}
	}

	public class AssetManager : Java.Lang.Object
	{
		public Stream Open(string fileName)
		{
			return File.OpenRead(Path.Combine(Host.AppDirectory, "Assets", fileName));
		}

		/// <summary>The names of the files and folders in an assets folder.</summary>
		public string[] List(string path)
		{
			var folder = new DirectoryInfo(Path.Combine(Host.AppDirectory, "Assets", path));
			return folder.Exists ? folder.GetFileSystemInfos().Select(f => f.Name).ToArray() : new string[0];
		}
	}
}

namespace Android.Util
{
	public interface IAttributeSet
	{
		string GetAttributeValue(string namespaceURI, string name);
	}

	/// <summary>The attributes of one element of a layout file.</summary>
	internal class XmlAttributes : Java.Lang.Object, IAttributeSet
	{
		internal const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

		readonly XElement element;

		internal XmlAttributes(XElement element)
		{
			this.element = element;
		}

		public string GetAttributeValue(string namespaceURI, string name)
		{
			return (string)element.Attribute(XName.Get(name, namespaceURI ?? ""));
		}

		/// <summary>An attribute by its name in whatever namespace (android:, app:, none).</summary>
		internal string Get(string name)
		{
			return element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
		}

		/// <summary>An android: attribute, references resolved.</summary>
		internal string AndroidValue(string name)
		{
			return Resources.Instance.Resolve(GetAttributeValue(AndroidNamespace, name));
		}
	}

	public class TypedValue : Java.Lang.Object
	{
		public float Float { get; set; }

		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			return unit == ComplexUnitType.Px ? value : value * metrics.Density;
		}
	}

	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get { return (float)DeviceSettings.Density; } }
	}

	/// <summary>The log goes to the trace listeners, as logcat is apart from the screen.</summary>
	public static class Log
	{
		public static int Debug(string tag, string msg)
		{
			System.Diagnostics.Trace.WriteLine(tag + ": " + msg);
			return 0;
		}

		public static int Debug(string tag, string format, params object[] args)
		{
			return Debug(tag, string.Format(format, args));
		}
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string text;

		Uri(string text)
		{
			this.text = text;
		}

		public string Host
		{
			get
			{
				return System.Uri.TryCreate(text, UriKind.Absolute, out var uri) && uri.Host != "" ? uri.Host : null;
			}
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public override string ToString()
		{
			return text;
		}
	}
}

namespace Android.Support.V4.Content
{
	using Android.Content;

	public static class ContextCompat
	{
		public static int GetColor(Context context, int id)
		{
			return context.Resources.GetColorValue(id);
		}

		public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id)
		{
			// Any id gives a Drawable here, where Android throws Resources.NotFoundException for
			// one that names no drawable.
			return new Android.Graphics.Drawables.Drawable(id);
		}
	}
}
