/*
 * Supplies rows for a list of locations, reusing row views the list hands back. Each bind fills
 * name, address, phone, fuel brand and amenities and highlights the row whose position equals
 * SelectedItem. A directions button in each row opens a web page with driving directions to that
 * location's coordinates, passing title and URL under WebActivity's extra keys.
 */
using System;
using System.Collections.Generic;

using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;


using ZenleNia;

using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;

using Android.Content;
using System.Text.RegularExpressions;
using Android.Text.Style;
using Android.Text;

namespace VallaVel
{
    public class LocationTableAdapter : BaseAdapter<ZenleNia.Location>
    {
        List<ZenleNia.Location> locations;
        Android.App.Activity context;
        public LocationTableAdapter(Android.App.Activity context, List<ZenleNia.Location> items)
        {
            this.context = context;
            this.locations = items;
        }
        public override long GetItemId(int position)
        {
            // The id is just the row position, so it is not stable if the list contents change.
            return position;
        }
        public override ZenleNia.Location this[int position]
        {
            get { return locations[position]; }
        }
        public override int Count
        {
            get { return locations.Count; }
        }

        /// <summary>
        /// Compared with each position in GetView; it defaults to 0, so the first row is
        /// highlighted until it is set, and a change only shows on rows drawn afterwards.
        /// </summary>
        public int SelectedItem { get; set; }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var location = locations[position];

            var view = convertView;
            if (view == null)
            {
                // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.LocationTableRowView, null);
                // The handler is attached once, when the row is first inflated, but recycled rows
                // move between positions, so it reads the current position from the button's Tag
                // (set on every bind below) instead of capturing position.
                view.FindViewById(Resource.Id.DirectionsButton).Click += (sender, e) => {
                    var tapped = locations[(int)((View)sender).Tag];
                    // Invariant formatting keeps '.' as the decimal separator whatever the device
                    // culture, e.g. 41.5 and -87.25 give "daddr=41.5,-87.25".
                    string url = FormattableString.Invariant($"https://maps.google.com/maps?daddr={tapped.Latitude},{tapped.Longitude}"); 
                    var webIntent = Route.CreateRoute(context, "web");
                    webIntent.PutExtra(WebActivity.TITLE, context.GetString(Resource.String.web_directions_title));
                    webIntent.PutExtra(WebActivity.URL, url);
                    context.StartActivity(webIntent); };
            }
            view.FindViewById(Resource.Id.DirectionsButton).Tag = position;

            // Both branches set the background so a recycled row does not keep a highlight from
            // its previous position.
            if (position == SelectedItem)
            {
                view.Background = ContextCompat.GetDrawable(context, Resource.Drawable.locations_selected_control_background);
            }
            else
            {
                view.Background = ContextCompat.GetDrawable(context, Resource.Drawable.locations_control_background);
            }

            var locationName = view.FindViewById<TextView>(Resource.Id.LocationName);
            var locationAddress1 = view.FindViewById<TextView>(Resource.Id.LocationAddress1);
            var locationAddress2 = view.FindViewById<TextView>(Resource.Id.LocationAddress2);
            var locationAddress3 = view.FindViewById<TextView>(Resource.Id.LocationAddress3);
            var locationFuelBrand = view.FindViewById<TextView>(Resource.Id.FuelBrand);
            var locationAmenities = view.FindViewById<TextView>(Resource.Id.Amenities);

            locationName.Text = location.Name;
            locationAddress1.Text = location.AddressLine;
            // For example, "Springfield", "IL" and "62701" give "Springfield, IL 62701".
            locationAddress2.Text = $"{location.Locality}, {location.AdminDistrict} {location.PostalCode}";
            // Each run of ten digits gets dashes, e.g. "5551234567" becomes "555-123-4567"; other
            // text is left as is, and a null Phone makes Regex.Replace throw
            // ArgumentNullException.
            locationAddress3.Text = Regex.Replace(location.Phone, @"(\d{3})(\d{3})(\d{4})", "$1-$2-$3");

            // Visibility is set in both branches so a recycled row never keeps a brand line from
            // another location.
            if (StringUtils.IsNonEmpty(location.FuelBrand))
            {
                locationFuelBrand.Visibility = ViewStates.Visible;
                var label = context.GetString(Resource.String.locations_fuel_brand_label);
                var text = new SpannableString(label + " " + location.FuelBrand);
                // Only the label characters, [0, label.Length), are bold; the value follows after
                // one space in normal weight.
                text.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, label.Length, SpanTypes.ExclusiveExclusive);
                locationFuelBrand.TextFormatted = text;
            }
            else
            {
                locationFuelBrand.Visibility = ViewStates.Gone;
            }

            // A null or empty array hides the line; otherwise items are joined as "a, b, c" after
            // the bold label.
            if (location.Amenities != null && location.Amenities.Length > 0)
            {
                locationAmenities.Visibility = ViewStates.Visible;
                var label = context.GetString(Resource.String.locations_amenities_label);
                var text = new SpannableString(label + " " + String.Join(", ", location.Amenities));
                text.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, label.Length, SpanTypes.ExclusiveExclusive);
                locationAmenities.TextFormatted = text;
            }
            else
            {
                locationAmenities.Visibility = ViewStates.Gone;
            }

            return view;
        }
    }
}
