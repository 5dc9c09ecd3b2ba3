/*
 * Holds the four values of one dashboard tab, the same ones MainApplication passes to
 * TabManager.AddTabInfo. All four are set only in the constructor.
 */
using Android.Content;

namespace VallaVel
{
    public class TabInfo
    {
        public TabInfo(int rid, string title, int drawableResource, System.Func<Context, Android.Support.V4.App.Fragment> fragmentCreator)
        {
            RId = rid;
            Title = title;
            DrawableResource = drawableResource;
            FragmentCreator = fragmentCreator;
        }

        public int RId { get; }
        public string Title { get; }
        public int DrawableResource { get; }
        public System.Func<Context, Android.Support.V4.App.Fragment> FragmentCreator { get; }
    }
}
