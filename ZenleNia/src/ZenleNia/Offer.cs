/*
 * Represents one offer, both as a Newtonsoft.Json deserialization target and as an observable list
 * item. Snake_case properties such as display_date, end_date and enabled take raw payload values
 * and convert them into typed, JsonIgnore-marked properties (DisplayDate, EndDate, Enabled), which
 * filtering and display use. IsExpanded drives the cell layout flags. The constructor and every
 * IsExpanded change start a location-permission check, and its callback later updates
 * LocationsButtonVisible and NumLocationsVisible. OffersViewModel fills ShortestDistance and
 * toggles IsExpanded, while ShowLocations hands the offer to whoever listens for the map message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using TinyIoC;
using Xamarin.Forms;

namespace ZenleNia
{
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Offer : ObservableObject
    {
        public const double COMPACT_STACK_SPACING = 5;
        public const double EXPANDED_STACK_SPACING = 10;

        public static readonly Thickness EXPANDED_MARGIN = new Thickness(10, 10, 10, 10);
        public static readonly double SMALL_FONT_SIZE = 16;
        public static readonly double MEDIUM_FONT_SIZE = 22;

        /// <summary>
        /// Both managers are resolved as each instance is built, including during JSON
        /// deserialization, so the container must already hold them.
        /// </summary>
        public ZenleNia.Configuration.Colors.IColorManager FCM { get; } = TinyIoCContainer.Current.Resolve<ZenleNia.Configuration.Colors.IColorManager>();
        public ZenleNia.Configuration.Strings.IStringManager SM { get; } = TinyIoCContainer.Current.Resolve<ZenleNia.Configuration.Strings.IStringManager>();

        string subtitle;
        public string imageUrl;
        List<Dictionary<string, OfferLocation>> offeredAt;
        double shortestDistance;
        bool isExpanded;
        /// <summary>
        /// Computed once per instance from the current main page width, so a main page must exist
        /// at that moment; for example, a page 400 units wide gives (400 - 30) * 0.75 = 277.5.
        /// </summary>
        double imageSize = (Application.Current.MainPage.Width - 30) * 0.75;
        bool verticalSeparatorVisible = true;
        bool horizontalSeparatorVisible;
        StackOrientation orientation = StackOrientation.Horizontal;
        bool numLocationsVisible = true;
        bool locationsButtonVisible = true;
        double stackSpacing = COMPACT_STACK_SPACING;
        bool imageVisible = true;
        bool isTobacco;
        Command showLocations;

        public Offer()
        {
            // The callback runs after construction returns, so until then both flags keep their
            // defaults of true. The button needs the permission plus either a phone idiom or any
            // Android device, while &= can only turn the count off, never back on.
            CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location).ContinueWith((Task<PermissionStatus> status) =>
            {
                LocationsButtonVisible = status.Result == PermissionStatus.Granted && (Device.Idiom == TargetIdiom.Phone || Device.RuntimePlatform == "Android");
                NumLocationsVisible &= status.Result == PermissionStatus.Granted;
            });
        }

        public string Description { get; set; }

        public string Subtitle
        {
            get { return subtitle; }
            set { SetProperty(ref subtitle, value); }
        }

        public string display_date
        {
            // The getter formats with the current culture's short date; an unparsable or null
            // value in the setter leaves DisplayDate at DateTime.MinValue.
            get { return DisplayDate.ToShortDateString(); }
            set
            {
                DateTime date;
                var parsed = DateTime.TryParse(value, out date);
                DisplayDate = parsed ? date : DateTime.MinValue;
            }
        }

        [JsonIgnore]
        public DateTime DisplayDate { get; set; }

        public int enabled
        {
            // Only the value 1 means enabled; 0, 2 or any other number all read back as 0.
            get { return Enabled ? 1 : 0; }
            set { Enabled = value == 1; }
        }

        [JsonIgnore]
        public bool Enabled { get; set; }

        public string end_date
        {
            // DateTime.MinValue stands for no end date: ExpirationDate shows N/A for it, and
            // OffersViewModel treats it as never expiring.
            get { return EndDate.ToShortDateString(); }
            set
            {
                DateTime date;
                var parsed = DateTime.TryParse(value, out date);
                EndDate = parsed ? date : DateTime.MinValue;
            }
        }

        [JsonIgnore]
        public DateTime EndDate { get; set; }

        [JsonIgnore]
        public string ExpirationDate
        {
            get
            {
                if (EndDate == DateTime.MinValue)
                {
                    return "Expires: N/A";
                }

                // The fixed pattern gives month-day-year with dashes whatever the device culture.
                return "Expires: " + EndDate.ToString("MM-dd-yyyy");
            }
        }

        public string Id { get; set; }

        [JsonProperty("image_url")]
        public string ImageUrl
        {
            get { return imageUrl; }
            set
            {
                // Null, blank, or ending in a slash falls back to the local card_entry_logo.png
                // image. A value starting with http in any case, which covers https, is kept as
                // is. Anything else is joined to a fixed media base address, so "a/b.png" becomes
                // that base followed by "a/b.png".
                if (string.IsNullOrWhiteSpace(value) || value.EndsWith("/", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetProperty(ref imageUrl, "card_entry_logo.png");
                    return;
                }

                if (value.StartsWith("http", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetProperty(ref imageUrl, value);
                    return;
                }

                SetProperty(ref imageUrl, "https://media.example/" + value);
            }
        }

        public int Locations { get; set; }

        [JsonIgnore]
        public string NumberOfLocations
        {
            // Formats the Locations count from the payload, not the number of OfferedAt entries.
            get { return string.Format("{0} locations", Locations); }
        }

        [JsonProperty("offered_at")]
        public List<Dictionary<string, OfferLocation>> OfferedAt
        {
            get { return offeredAt; }
            set { SetProperty(ref offeredAt, value); }
        }

        /// <summary>
        /// Set by OffersViewModel to the distance to the nearest location, or to twice the selected
        /// radius when no location is nearer than that.
        /// </summary>
        public double ShortestDistance
        {
            get { return shortestDistance; }
            set { SetProperty(ref shortestDistance, value); }
        }

        public string start_date
        {
            get { return StartDate.ToShortDateString(); }
            set
            {
                DateTime date;
                var parsed = DateTime.TryParse(value, out date);
                StartDate = parsed ? date : DateTime.MinValue;
            }
        }

        [JsonIgnore]
        public DateTime StartDate { get; set; }

        [JsonProperty("trigger_id")]
        public string TriggerId { get; set; }

        [JsonProperty("offer_url")]
        public string OfferUrl { get; set; }

        [JsonIgnore]
        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                // On expand, the vertical separator and the location count hide, and the image
                // shows only if ImageUrl is non-blank; after any ImageUrl assignment it is
                // non-blank, since the setter substitutes the logo. On collapse the image and
                // count are set visible, though the permission callback below may hide the count
                // again.
                SetProperty(ref isExpanded, value);

                if (isExpanded)
                {
                    VerticalSeparatorVisible = !isExpanded;
                    NumLocationsVisible = !isExpanded;
                    ImageVisible = !string.IsNullOrWhiteSpace(ImageUrl);
                }
                else
                {
                    ImageVisible = true;
                    NumLocationsVisible = !isExpanded;
                }

                // Runs asynchronously: the location count shows only for a collapsed offer and
                // only with the location permission.
                CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location).ContinueWith((Task<PermissionStatus> status) =>
                {
                    LocationsButtonVisible = status.Result == PermissionStatus.Granted && (Device.Idiom == TargetIdiom.Phone || Device.RuntimePlatform == "Android");
                    // isExpanded is read when the callback runs, so a later toggle wins over the
                    // state at the time the check began.
                    NumLocationsVisible = !isExpanded && status.Result == PermissionStatus.Granted;
                });
            }
        }

        public double ImageSize
        {
            get { return imageSize; }
            set { SetProperty(ref imageSize, value); }
        }

        public bool VerticalSeparatorVisible
        {
            get { return verticalSeparatorVisible; }
            set { SetProperty(ref verticalSeparatorVisible, value); }
        }

        public bool HorizontalSeparatorVisible
        {
            get { return horizontalSeparatorVisible; }
            set { SetProperty(ref horizontalSeparatorVisible, value); }
        }

        public StackOrientation Orientation
        {
            get { return orientation; }
            set { SetProperty(ref orientation, value); }
        }

        public bool NumLocationsVisible
        {
            get { return numLocationsVisible; }
            set { SetProperty(ref numLocationsVisible, value); }
        }

        public bool LocationsButtonVisible
        {
            get { return locationsButtonVisible; }
            set { SetProperty(ref locationsButtonVisible, value); }
        }

        public double StackSpacing
        {
            get { return stackSpacing; }
            set { SetProperty(ref stackSpacing, value); }
        }

        public bool ImageVisible
        {
            get { return imageVisible; }
            set { SetProperty(ref imageVisible, value); }
        }

        public bool ExpandArrowVisible
        {
            // True only for offers without an OfferUrl, matching OffersViewModel, which navigates
            // to the URL instead of expanding such offers.
            get { return string.IsNullOrEmpty(OfferUrl); }
        }

        public bool IsTobacco
        {
            get { return isTobacco; }
            set { SetProperty(ref isTobacco, value); }
        }

        public Command ShowLocations
        {
            get
            {
                // Created on first read and reused after that; the message carries this offer as
                // its sender, and listeners must subscribe with the same message text.
                return showLocations ?? (showLocations = new Command(() =>
                {
                    MessagingCenter.Send<Offer>(this, "Navigate To Offer Locations Map");
                }));
            }
        }
    }
}
