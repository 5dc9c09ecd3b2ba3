/*
 * Bindable model for a web page view: Title is set through SetProperty with the name "Title",
 * while Source returns inline HTML when there is any and the Url otherwise.
 */
using Xamarin.Forms;

namespace ZenleNia
{
    public class HtmlViewModel : ViewModel
    {
        #region Fields

        private string title;
        #endregion
        #region Constructor

        public HtmlViewModel()
        {
        }

        #endregion

        #region Properties

        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                SetProperty(ref title, value, "Title");
            }
        }

        public string Url
        {
            get;
            set;
        }

        public string HtmlString
        {
            get;
            set;
        }

        /// <summary>
        /// Built anew on every read, and whitespace-only HTML counts as none; Url and HtmlString
        /// raise no change notice, so a binding on Source does not learn of later changes to them.
        /// </summary>
        public object Source 
        {
            get
            {
                if(!string.IsNullOrWhiteSpace(this.HtmlString))
                {
                    return new HtmlWebViewSource()
                    {
                        Html = this.HtmlString
                    };
                }

                return this.Url;
            }
        }
        #endregion
    }
}
