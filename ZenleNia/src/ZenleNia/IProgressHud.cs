/*
 * Shows a progress indicator with a message; Dismiss hides it.
 */
namespace ZenleNia
{
    public interface IProgressHud
    {
        void Show(string message);
        void Dismiss();
    }
}
