// Stand-in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android, not served
// here), the Android part of Xamarin.Forms.Maps and of ZXing.Net.Mobile, and ZXing.Mobile's
// barcode writer. Forms.Init gives Xamarin.Forms the platform services of an Android device (UI
// thread, timers, sizes); a page is shown, not drawn, by a view that holds it and sends it
// appearing and disappearing with its screen.
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Stubs;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
		{
			if (IsInitialized)
			{
				return;
			}
			IsInitialized = true;
			Device.PlatformServices = new AndroidPlatformServices();
			Device.Info = new AndroidDeviceInfo();
			Device.SetIdiom(DeviceSettings.SmallestWidthDp >= 600 ? TargetIdiom.Tablet : TargetIdiom.Phone);
			DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
		}

		class SystemResourcesProvider : ISystemResourcesProvider
		{
			public IResourceDictionary GetSystemResources()
			{
				// Empty, so style keys such as Device.Styles.TitleStyleKey find nothing, whereas
				// the Android platform fills them with its text styles.
				return new ResourceDictionary();
			}
		}

		class AndroidDeviceInfo : DeviceInfo
		{
			public override Size PixelScreenSize { get { return new Size(DeviceSettings.ScreenWidthPixels, DeviceSettings.ScreenHeightPixels); } }
			public override Size ScaledScreenSize { get { return new Size(DeviceSettings.ScreenWidthPixels / DeviceSettings.Density, DeviceSettings.ScreenHeightPixels / DeviceSettings.Density); } }
			public override double ScalingFactor { get { return DeviceSettings.Density; } }
		}

		/// <summary>Animation frames every 16 ms, on the UI thread.</summary>
		class UiTicker : Ticker
		{
			Timer timer;

			protected override void EnableTimer()
			{
				timer = new Timer(_ => global::Android.App.Host.Post(() => SendSignals()), null, 0, 16);
			}

			protected override void DisableTimer()
			{
				timer?.Dispose();
				timer = null;
			}
		}

		class FolderStore : IIsolatedStorageFile
		{
			readonly string root;

			internal FolderStore(string root)
			{
				this.root = root;
				System.IO.Directory.CreateDirectory(root);
			}

			public Task CreateDirectoryAsync(string path)
			{
				System.IO.Directory.CreateDirectory(System.IO.Path.Combine(root, path));
				return Task.CompletedTask;
			}

			public Task<bool> GetDirectoryExistsAsync(string path)
			{
				return Task.FromResult(System.IO.Directory.Exists(System.IO.Path.Combine(root, path)));
			}

			public Task<bool> GetFileExistsAsync(string path)
			{
				return Task.FromResult(System.IO.File.Exists(System.IO.Path.Combine(root, path)));
			}

			public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
			{
				return Task.FromResult(new DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(System.IO.Path.Combine(root, path))));
			}

			public Task<System.IO.Stream> OpenFileAsync(string path, System.IO.FileMode mode, System.IO.FileAccess access)
			{
				return OpenFileAsync(path, mode, access, System.IO.FileShare.Read);
			}

			public Task<System.IO.Stream> OpenFileAsync(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share)
			{
				return Task.FromResult<System.IO.Stream>(new System.IO.FileStream(System.IO.Path.Combine(root, path), mode, access, share));
			}
		}

		class AndroidPlatformServices : IPlatformServices
		{
			static readonly HttpClient http = new HttpClient();

			public bool IsInvokeRequired { get { return !global::Android.App.Host.IsUiThread; } }
			/// <summary>
			/// Always Light, whatever the device's dark mode setting, which the Android platform
			/// reports.
			/// </summary>
			public OSAppTheme RequestedTheme { get { return OSAppTheme.Light; } }
			public string RuntimePlatform { get { return Device.Android; } }

			public void BeginInvokeOnMainThread(Action action)
			{
				global::Android.App.Host.Post(action);
			}

			public Ticker CreateTicker()
			{
				return new UiTicker();
			}

			public Assembly[] GetAssemblies()
			{
				return AppDomain.CurrentDomain.GetAssemblies();
			}

			public string GetHash(string input)
			{
				return GetMD5Hash(input);
			}

			public string GetMD5Hash(string input)
			{
				return string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
			}

			/// <summary>Android's text sizes, in dp.</summary>
			public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
			{
				switch (size)
				{
					case NamedSize.Micro: return 10;
					case NamedSize.Small: return 14;
					case NamedSize.Medium: return 17;
					case NamedSize.Large: return 22;
					case NamedSize.Body: return 16;
					case NamedSize.Caption: return 12;
					case NamedSize.Title: return 24;
					case NamedSize.Subtitle: return 16;
					default: return 14;
				}
			}

			public Color GetNamedColor(string name)
			{
				// Every name gives Color.Default; the Android platform maps its named platform
				// colors.
				return Color.Default;
			}

			public Task<System.IO.Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
			{
				return http.GetStreamAsync(uri, cancellationToken);
			}

			/// <summary>The app's own store (the image cache lives in it): a folder beside the local storage.</summary>
			public IIsolatedStorageFile GetUserStoreForApplication()
			{
				return new FolderStore(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(DeviceSettings.LocalStorage), "store"));
			}

			public void OpenUriAction(Uri uri)
			{
				global::Android.App.Application.Context.StartActivity(new global::Android.Content.Intent(global::Android.Content.Intent.ActionView, global::Android.Net.Uri.Parse(uri.ToString())));
			}

			/// <summary>Calls back on the UI thread after each interval while it returns true.</summary>
			public void StartTimer(TimeSpan interval, Func<bool> callback)
			{
				Timer timer = null;
				timer = new Timer(_ => global::Android.App.Host.Post(() =>
				{
					if (callback())
					{
						timer.Change(interval, Timeout.InfiniteTimeSpan);
					}
					else
					{
						timer.Dispose();
					}
				}), null, interval, Timeout.InfiniteTimeSpan);
			}

			public void QuitApplication()
			{
				global::Android.App.Host.CurrentActivity?.Finish();
			}

			/// <summary>No text is measured: a character is taken as 0.6 of 14 dp wide, a line as 20 dp.</summary>
			public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
			{
				string text = (view as Label)?.Text ?? (view as Button)?.Text ?? "";
				// The height is 20 even for empty or multi-line text and the width is cut to the
				// constraint without wrapping, where the Android platform measures the native
				// view: 10 characters give 84 dp wide.
				return new SizeRequest(new Size(Math.Min(text.Length * 8.4, widthConstraint), 20));
			}
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	/// <summary>Holds a Forms page on the screen; sized, it lays the page out in dp.</summary>
	public class FormsPageView : global::Android.Views.ViewGroup
	{
		public FormsPageView(global::Android.Content.Context context, Page page) : base(context)
		{
			Page = page;
		}

		public Page Page { get; }

		protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
		{
			Page.Layout(new Rectangle(0, 0, w / DeviceSettings.Density, h / DeviceSettings.Density));
		}
	}

	public static class PageExtensions
	{
		public static global::Android.Support.V4.App.Fragment CreateSupportFragment(this ContentPage view, global::Android.Content.Context context)
		{
			return new PageFragment(view);
		}

		class PageFragment : global::Android.Support.V4.App.Fragment
		{
			readonly Page page;

			internal PageFragment(Page page)
			{
				this.page = page;
			}

			public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
			{
				return new FormsPageView(Activity, page);
			}

			public override void OnResume()
			{
				base.OnResume();
				page.SendAppearing();
			}

			public override void OnPause()
			{
				base.OnPause();
				page.SendDisappearing();
			}
		}
	}

	public class FormsAppCompatActivity : global::Android.Support.V7.App.AppCompatActivity
	{
		global::Xamarin.Forms.Application application;

		protected void LoadApplication(global::Xamarin.Forms.Application application)
		{
			this.application = application;
			global::Xamarin.Forms.Application.SetCurrentApplication(application);
			// The view keeps this MainPage, so a MainPage set later is never shown or sent
			// appearing here, unlike the Forms activity, which switches to it.
			SetContentView(new FormsPageView(this, application.MainPage));
		}

		protected override void OnResume()
		{
			base.OnResume();
			application?.MainPage.SendAppearing();
		}

		protected override void OnPause()
		{
			base.OnPause();
			application?.MainPage.SendDisappearing();
		}
	}
}

namespace Xamarin
{
	public static class FormsMaps
	{
		public static bool IsInitialized { get; private set; }

		/// <summary>No map renderer is needed: nothing is drawn.</summary>
		public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
		{
			IsInitialized = true;
		}
	}
}

namespace ZXing.Net.Mobile.Forms.Android
{
	public static class Platform
	{
		/// <summary>No barcode renderer is needed: nothing is drawn.</summary>
		public static void Init()
		{
		}
	}
}

namespace ZXing.Mobile
{
	/// <summary>Encodes through ZXing.Net into a bitmap of the code's size.</summary>
	public class BarcodeWriter : ZXing.BarcodeWriter<global::Android.Graphics.Bitmap>
	{
		public BarcodeWriter()
		{
			Renderer = new BitmapRenderer();
		}

		class BitmapRenderer : ZXing.Rendering.IBarcodeRenderer<global::Android.Graphics.Bitmap>
		{
			public global::Android.Graphics.Bitmap Render(ZXing.Common.BitMatrix matrix, ZXing.BarcodeFormat format, string content)
			{
				// Only the matrix's size is kept, with the format and content as its name; no
				// modules are drawn into pixels as ZXing.Mobile's renderer does.
				return new global::Android.Graphics.Bitmap(matrix.Width, matrix.Height) { Name = format + " " + content };
			}

			public global::Android.Graphics.Bitmap Render(ZXing.Common.BitMatrix matrix, ZXing.BarcodeFormat format, string content, ZXing.Common.EncodingOptions options)
			{
				return Render(matrix, format, content);
			}
		}
	}
}
