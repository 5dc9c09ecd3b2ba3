using Android.App;
using Android.Content;

namespace VallaVel.Util
{
    /// <summary>
    /// A progress dialog; Title and Message are applied when it is shown.
    /// </summary>
    public class Progress
    {
        readonly ProgressDialog dialog;

        public Progress(Context context)
        {
            dialog = new ProgressDialog(context);
        }

        public string Title { get; set; }

        public string Message { get; set; }

        public void Show()
        {
            dialog.SetTitle(Title);
            dialog.SetMessage(Message);
            dialog.Show();
        }

        public void Dismiss()
        {
            dialog.Dismiss();
        }
    }
}
