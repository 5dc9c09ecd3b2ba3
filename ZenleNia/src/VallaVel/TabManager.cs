/*
 * Builds a TabLayout from a static list of tab descriptions and swaps the matching fragment into
 * fragmentContainer when a tab is selected. Tabs are added in list order, so a tab's position
 * indexes its entry, and Initialize shows the first entry's fragment straight away.
 */
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Support.V4.App;
using System;
using System.Collections.Generic;
using Android.Support.Design.Widget;
using ZenleNia.Logging;
using Android.Content.PM;

namespace VallaVel
{
    public static class TabManager
        {
        static List<TabInfo> tabsInfo = new List<TabInfo>();

        public static void AddTabInfo(int rid, string title, int drawableResource, System.Func<Context, Android.Support.V4.App.Fragment> fragmentCreator)
        {
            tabsInfo.Add(new TabInfo(rid, title, drawableResource, fragmentCreator));
        }

        //There must not be side effects in fragment creators
        //This assumes that the managed widget stack for tabs is off, so use the tabs as a menu only
        public static void Initialize(Context context, FragmentManager manager, TabLayout tabLayout)
        {
            foreach (var tabInfo in tabsInfo)
            {
                // Each tab gets a custom view from the KickbackTab layout showing the entry's
                // icon.
                var view = LayoutInflater.From(context).Inflate(Resource.Layout.KickbackTab, null, false);
                view.FindViewById<ImageView>(Resource.Id.tab_icon).SetImageResource(tabInfo.DrawableResource);

                var tab = tabLayout.NewTab();
                tab.SetText(tabInfo.Title);
                tab.SetCustomView(view);
                tabLayout.AddTab(tab);

                view.Id = tabInfo.RId;
            }
            
            // The context is cast to Activity to hide the keyboard, so Initialize needs an
            // Activity; every selection builds a new fragment through the creator.
            tabLayout.TabSelected += delegate (object sender, TabLayout.TabSelectedEventArgs e)
            {
                SoftInputUtil.hideKeyboard(context, ((Android.App.Activity)context).CurrentFocus); 
                
                manager.BeginTransaction()
                       .Replace(Resource.Id.fragmentContainer, tabsInfo[e.Tab.Position].FragmentCreator(context))
                       .Commit();
            };

            // Shows the first tab's fragment at start; an empty list throws
            // ArgumentOutOfRangeException here.
            manager.BeginTransaction()
                   .Replace(Resource.Id.fragmentContainer, tabsInfo[0].FragmentCreator(context))
                   .Commit();
        }
    }
}
