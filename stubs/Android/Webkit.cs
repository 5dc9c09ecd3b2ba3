// Stand-in for the Android host (Mono.Android, not served here): the web view. Nothing is drawn:
// it keeps the URL it loads, its settings and the clients it is given; a missing bundled page
// (file:///android_asset/...) is reported to its client as Android does.
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	public enum ClientError
	{
		FileNotFound = -14
	}

	public enum CacheModes
	{
		Default = -1
	}

	public enum MixedContentHandling
	{
		AlwaysAllow = 0
	}

	public class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
		public bool DomStorageEnabled { get; set; }
		/// <summary>
		/// Starts at 0 here, not at Default (-1), the mode Android's WebSettings start in.
		/// </summary>
		public CacheModes CacheMode { get; set; }
		public MixedContentHandling MixedContentMode { get; set; }
		public string AppCachePath { get; private set; }
		public bool AppCacheEnabled { get; private set; }

		public void SetAppCachePath(string appCachePath)
		{
			AppCachePath = appCachePath;
		}

		public void SetAppCacheEnabled(bool flag)
		{
			AppCacheEnabled = flag;
		}
	}

	public class WebView : ViewGroup
	{
		const string AssetPrefix = "file:///android_asset/";

		public WebView(Context context) : base(context)
		{
		}

		public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public string Url { get; private set; }
		public WebSettings Settings { get; } = new WebSettings();
		public WebViewClient WebViewClient { get; private set; }
		public WebChromeClient WebChromeClient { get; private set; }

		public void LoadUrl(string url)
		{
			Url = url;
			// Nothing is fetched in this stub. Only a bundled page missing from Assets is
			// reported, whereas Android also reports other failed loads, such as an unknown host.
			if (url != null && url.StartsWith(AssetPrefix) && !File.Exists(Path.Combine(Host.AppDirectory, "Assets", url.Substring(AssetPrefix.Length).Split('?', '#')[0])))
			{
				Host.Post(() => WebViewClient?.OnReceivedError(this, ClientError.FileNotFound, "net::ERR_FILE_NOT_FOUND", url));
			}
		}

		public void SetWebViewClient(WebViewClient client)
		{
			WebViewClient = client;
		}

		public void SetWebChromeClient(WebChromeClient client)
		{
			WebChromeClient = client;
		}
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			return false;
		}

		public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
		{
		}
	}

	public class WebChromeClient : Java.Lang.Object
	{
		public virtual void OnGeolocationPermissionsShowPrompt(string origin, GeolocationPermissions.ICallback callback)
		{
		}

		public virtual bool OnJsConfirm(WebView view, string url, string message, JsResult result)
		{
			return false;
		}

		public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result)
		{
			return false;
		}
	}

	public static class GeolocationPermissions
	{
		public interface ICallback
		{
			void Invoke(string origin, bool allow, bool retain);
		}
	}

	/// <summary>The answer to a page's alert or confirm box.</summary>
	public class JsResult : Java.Lang.Object
	{
		public bool? Confirmed { get; private set; }

		public void Confirm()
		{
			Confirmed = true;
		}

		public void Cancel()
		{
			Confirmed = false;
		}
	}
}
