/*
 * SquareView that opens the "web" route with its title and url as extras when clicked. The
 * two-argument constructor reads both from the WebButton XML attributes; the other constructors
 * leave them null unless the properties are set later.
 */
using Android.Content;
using Android.Util;
using Android.Views;

namespace VallaVel
{
    public class WebButton : SquareView
    {
        public string url { get; set; }
        public string title { get; set; }

        public WebButton(Context context) : base(context)
        {
            initialize();
        }

        public WebButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // The TypedArray is recycled in finally, so it is returned even if reading an
            // attribute throws.
            Android.Content.Res.TypedArray a = context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.WebButton, 0, 0);
            try
            {
                url = a.GetString(Resource.Styleable.WebButton_url);
                title = a.GetString(Resource.Styleable.WebButton_url_title);
            }
            finally
            {
                a.Recycle();
            }
            initialize();
        }

        /// <summary>
        /// Each call adds another click handler, so calling it again would start the activity once
        /// more per click.
        /// </summary>
        public void initialize()
        {

            // url and title are read at click time, so changes to the properties after
            // construction still take effect.
            Click += (sender, e) => 
            {
                var intent = Route.CreateRoute(Context, "web");
                intent.PutExtra(WebActivity.TITLE, title);
                intent.PutExtra(WebActivity.URL, url);

                this.Context.StartActivity(intent);
            };
        }

        public WebButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            initialize();
        }

    }
}
