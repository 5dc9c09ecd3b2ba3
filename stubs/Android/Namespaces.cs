// Stand-in for the Android host (Mono.Android and the support libraries, not served here): the
// namespaces the app's files import without using any of their types.
namespace Android.Preferences
{
	internal static class Namespace
	{
	}
}

namespace Android.Net.Wifi
{
	internal static class Namespace
	{
	}
}

namespace Android.Provider
{
	internal static class Namespace
	{
	}
}

namespace Java.Interop
{
	internal static class Namespace
	{
	}
}

namespace Android.Support.V7.Widget.Helper
{
	internal static class Namespace
	{
	}
}

namespace Android.Graphics.Drawables.Shapes
{
	internal static class Namespace
	{
	}
}
