using Android.App;
using Android.OS;
using Android.Support.Design.Widget;

namespace VallaVel
{
    /// <summary>
    /// The toolbar, the tabs of TabManager and the container their fragments are shown in.
    /// </summary>
    [Activity(Label = "", Icon = "@drawable/launch_icon")]
    public class DashboardActivity : DordeBex
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The Profile tab is a Forms page.
            Xamarin.Forms.Forms.Init(this, bundle);

            SetContentView(Resource.Layout.Dashboard);
            SetUpActionBar(false);

            TabManager.Initialize(this, SupportFragmentManager, FindViewById<TabLayout>(Resource.Id.tabs));
        }
    }
}
