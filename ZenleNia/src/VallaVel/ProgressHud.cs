/*
 * Shows one Progress dialog over the activity CrossCurrentActivity reports. Dismiss closes it and
 * clears the field, so a second Dismiss does nothing.
 */
using Plugin.CurrentActivity;
using VallaVel.Util;
using ZenleNia;

namespace VallaVel
{
    /// <summary>
    /// A progress dialog over the current activity.
    /// </summary>
    public class ProgressHud : IProgressHud
    {
        Progress progress;

        public void Show(string message)
        {
            progress = new Progress(CrossCurrentActivity.Current.Activity) { Message = message };
            progress.Show();
        }

        public void Dismiss()
        {
            progress?.Dismiss();
            progress = null;
        }
    }
}
