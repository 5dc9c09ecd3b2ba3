// Stand-in for the Android host (Mono.Android, not served here): the Java object base, the
// runtime's attributes and handles, bundles and build information.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
	public class GeneratedEnumAttribute : Attribute
	{
	}

	public static class ResourceIdManager
	{
		/// <summary>The ids of the generated Resource class are final here; nothing to update.</summary>
		public static void UpdateIdValues()
		{
		}
	}
}

namespace Java.Lang
{
	public interface ICharSequence
	{
	}

	public class Object : IDisposable
	{
		/// <summary>A .NET value carried as a Java object (an adapter's item, a view's tag).</summary>
		object value;

		public Object()
		{
		}

		public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
		{
		}

		internal static Object Wrap(object value)
		{
			if (value == null || value is Object)
			{
				return (Object)value;
			}
			return value is string text ? new String(text) : new Object { value = value };
		}

		public override string ToString()
		{
			return value != null ? value.ToString() : base.ToString();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	public class String : Object, ICharSequence
	{
		readonly string text;

		public String(string text)
		{
			this.text = text;
		}

		public override string ToString()
		{
			return text;
		}
	}
}

namespace Java.IO
{
	public class IOException : System.Exception
	{
	}

	public class File : Java.Lang.Object
	{
		public File(string path)
		{
			AbsolutePath = System.IO.Path.GetFullPath(path);
		}

		public string AbsolutePath { get; }
	}
}

namespace Android.OS
{
	public interface IBinder
	{
	}

	public enum BuildVersionCodes
	{
		Kitkat = 19,
		O = 26
	}

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>The device runs Android 9 (API 28).</summary>
			public static BuildVersionCodes SdkInt { get { return (BuildVersionCodes)28; } }
		}
	}

	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public ICollection<string> KeySet()
		{
			return values.Keys;
		}

		public string GetString(string key)
		{
			values.TryGetValue(key, out object value);
			return value as string;
		}

		public bool GetBoolean(string key)
		{
			values.TryGetValue(key, out object value);
			return value is bool b && b;
		}

		public void PutString(string key, string value)
		{
			values[key] = value;
		}

		public int GetInt(string key)
		{
			values.TryGetValue(key, out object value);
			return value is int i ? i : 0;
		}

		public void PutInt(string key, int value)
		{
			values[key] = value;
		}

		public void PutBoolean(string key, bool value)
		{
			values[key] = value;
		}
	}
}
