/*
 * Hosts ProfileFragment as the only content of its own activity.
 */
using Android.App;
using Android.OS;
using Android.Widget;

namespace VallaVel
{
    /// <summary>
    /// Your Points: ProfileFragment on a screen of its own.
    /// </summary>
    [Activity(Label = "", Icon = "@drawable/launch_icon")]
    public class ProfileActivity : DordeBex
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The container is built in code and given fragmentContainer as its id, so the Replace
            // below has a view to attach to.
            SetContentView(new FrameLayout(this) { Id = Resource.Id.fragmentContainer });
            SupportFragmentManager.BeginTransaction()
                                  .Replace(Resource.Id.fragmentContainer, new ProfileFragment())
                                  .Commit();
        }
    }
}
