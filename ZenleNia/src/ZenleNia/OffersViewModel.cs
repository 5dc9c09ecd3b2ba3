/*
 * Loads the cardholder's offers and exposes them to the offers list and map. UpdateOffers checks
 * location permission, then takes one of two routes. It either finds the device position, builds a
 * map span of SelectedRadius miles around it and keeps nearby offers sorted by distance, or, with
 * the mrt_location_services setting on, loads every current offer inside a fixed USA box. Setting
 * Offers recomputes ShowNoOffers and watches the collection for later changes. SelectedOffer works
 * as a tap handler that collapses the previously expanded offer, toggles the tapped one and then
 * clears itself; navigation, map refreshes and URLs go out as MessagingCenter messages.
 */
using ZenleNia.Configuration.Settings;
using Plugin.Geolocator;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using TinyIoC;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace ZenleNia
{
    public class OffersViewModel : ViewModel
    {
        /// <summary>
        /// Fetched from the NetworkManager singleton on every read rather than stored.
        /// </summary>
        public IKickbackApi Api
        {
            get
            {
                return Singleton<NetworkManager>.Instance.KickbackApi;
            }
        }
        /// <summary>
        /// Static, so the last span outlives this instance; UpdateOffers reads the bounding box
        /// from it right after setting LocalSpan, which writes it.
        /// </summary>
        public static MapSpan Span { get; set; }
        private MapSpan span;

        ZenleNia.Configuration.Settings.ISettingsManager Settings = TinyIoCContainer.Current.Resolve<ZenleNia.Configuration.Settings.ISettingsManager>();
        public ZenleNia.Configuration.Colors.IColorManager FCM { get; } = TinyIoCContainer.Current.Resolve<ZenleNia.Configuration.Colors.IColorManager>();
        public ZenleNia.Configuration.Strings.IStringManager SM { get; } = TinyIoCContainer.Current.Resolve<ZenleNia.Configuration.Strings.IStringManager>();

        /// <summary>
        /// Radius choices are in miles, since SelectedRadius is passed to Distance.FromMiles; the
        /// default, radiuses[1], is 10.
        /// </summary>
        static int[] radiuses = new int[] { 5, 10, 15, 25, 50 };
        const string OFFER_RADIUS = "OfferRadius";

        ObservableCollection<int> radiusValues = new ObservableCollection<int>(radiuses);
        /// <summary>
        /// Read from persisted settings without the setter's membership check, so a stored value
        /// outside the list is still used as loaded.
        /// </summary>
        int selectedRadius = CrossSettings.Current.GetValueOrDefault(OFFER_RADIUS, radiuses[1]);

        OfferMapViewModel mapViewModel = null;

        ObservableCollection<Offer> offers = null;

        bool showDistancePicker = true;

        Offer selectedOffer;

        Offer currentExpandedOffer;

        bool isRefreshing = false;

        bool showNoOffers = false;

        Xamarin.Forms.DataTemplateSelector offerCellTemplateSelector = new OfferCellDataTemplateSelector();

        public OffersViewModel()
        {

        }

        public OfferMapViewModel MapViewModel
        {
            get
            {
                return mapViewModel;
            }
            set
            {
                SetProperty(ref mapViewModel, value);
            }
        }

        public ObservableCollection<int> RadiusValues
        {
            get
            {
                return radiusValues;
            }
            set
            {
                SetProperty(ref radiusValues, value);
            }
        }

        public int SelectedRadius
        {
            get
            {
                return selectedRadius;
            }
            set
            {
                // Values outside RadiusValues, such as 20, are ignored, and an accepted value is
                // persisted under OfferRadius. Changing the radius does not reload offers by
                // itself.
                if (!RadiusValues.Contains(value))
                {
                    return;
                }

                SetProperty(ref selectedRadius, value);

                CrossSettings.Current.AddOrUpdateValue(OFFER_RADIUS, selectedRadius);
            }
        }

        /// <summary>
        /// Observable Offers collection
        /// </summary>
        public ObservableCollection<Offer> Offers
        {
            get { return offers; }
            set
            {
                SetProperty(ref offers, value);

                // The handler keeps ShowNoOffers in step with inserts, removals and the in-place
                // replacements SelectedOffer makes, and it re-raises Offers so bindings refresh; a
                // null collection always counts as no offers.
                if (offers != null)
                {
                    ShowNoOffers = offers.Count == 0;

                    offers.CollectionChanged += (sender, e) =>
                    {
                        NotifyPropertyChanged("Offers");
                        ShowNoOffers = offers.Count == 0;
                    };
                }
                else
                {
                    ShowNoOffers = true;
                }
            }
        }

        public Offer SelectedOffer
        {
            get { return selectedOffer; }
            set
            {
                // The final SetProperty back to null lets the same offer pass this check when it
                // is tapped again.
                if (value == selectedOffer)
                {
                    return;
                }

                SetProperty(ref selectedOffer, value);

                if (selectedOffer == null)
                {
                    return;
                }

                // Dropping the reference keeps the collapse step below from touching the tapped
                // offer, so the toggle further down collapses it instead.
                if (currentExpandedOffer == selectedOffer)
                {
                    currentExpandedOffer = null;
                }

                // Colapse current expanded cell(if any)
                if (currentExpandedOffer != null && currentExpandedOffer.IsExpanded)
                {
                    currentExpandedOffer.IsExpanded = false;

                    // Update ObservableCollection item if necessary
                    var index = Offers.IndexOf(currentExpandedOffer);

                    // Writing the item back to its own index raises a Replace change, so the list
                    // redraws that row with its new layout.
                    if (index >= 0)
                    {
                        Offers[index] = currentExpandedOffer;
                    }

                    currentExpandedOffer = null;
                }

                // If offer has url, trigger url navigation.  Otherwise, show locations 
                if (!string.IsNullOrEmpty(selectedOffer.OfferUrl))
                {
                    // Offers with a URL never expand; the URL travels as the message argument.
                    MessagingCenter.Send<OffersViewModel, string>(this, "Navigate To Offer Url", selectedOffer.OfferUrl);
                }
                else
                {
                    selectedOffer.IsExpanded = !selectedOffer.IsExpanded;

                    // Update ObservableCollection item if necessary
                    var index = Offers.IndexOf(selectedOffer);

                    if (index >= 0)
                    {
                        Offers[index] = selectedOffer;
                    }

                    if (selectedOffer.IsExpanded)
                    {
                        currentExpandedOffer = selectedOffer;

                        if (MapViewModel != null)
                        {
                            // The map follows whichever offer is now expanded.
                            MapViewModel.Offer = selectedOffer;
                        }
                    }
                    else
                    {
                        currentExpandedOffer = null;
                    }
                }

                SetProperty(ref selectedOffer, null);
            }
        }

        public bool IsRefreshing
        {
            get
            {
                return isRefreshing;
            }
            set
            {
                SetProperty(ref isRefreshing, value);
            }
        }

        public bool ShowNoOffers
        {
            get
            {
                return showNoOffers;
            }
            set
            {
                SetProperty(ref showNoOffers, value);
            }
        }

        public bool ShowDistancePicker
        {
            get
            {
                return showDistancePicker;
            }
            set
            {
                SetProperty(ref showDistancePicker, value);
            }
        }

        private MapSpan LocalSpan
        {
            get
            {
                return span;
            }
            set
            {
                SetProperty(ref span, value);

                // Listeners receive Update Map before VisibleRegion changes; the static Span is
                // updated even when no map view model exists.
                if (MapViewModel != null)
                {
                    MessagingCenter.Send<OffersViewModel>(this, "Update Map");

                    MapViewModel.VisibleRegion = span;
                }

                Span = value;
            }
        }

        public Xamarin.Forms.Color BannerColor
        {
            get
            {
                return FCM["main_banner_light_color"];
            }
        }

        public bool ShowLogo
        {
            get
            {
                // Hidden only on iOS devices that are not phones, such as tablets.
                return !(Device.RuntimePlatform == "iOS" && Device.Idiom != TargetIdiom.Phone);
            }
        }

        public Xamarin.Forms.DataTemplateSelector OfferCellTemplateSelector
        {
            get
            {
                return offerCellTemplateSelector;
            }

            set
            {
                SetProperty(ref offerCellTemplateSelector, value);
            }
        }

        Command refreshOffers;

        public Command RefreshOffers
        {
            get
            {
                // Pull-to-refresh already shows its own spinner, so the HUD is skipped.
                // IsRefreshing is reset once loading ends, whether or not it succeeded.
                return refreshOffers ?? (refreshOffers = new Command(async () => {
                    try
                    {
                        await UpdateOffers(showProgressHud: false);
                    }
                    finally
                    {
                        IsRefreshing = false;
                    }
                }));
            }
        }

        public override async void OnViewAppearing()
        {
            // Starts a load with the progress HUD each time the view appears, without waiting for
            // it to finish.
            base.OnViewAppearing();

            UpdateOffers();
        }

        public async Task UpdateOffers(bool showProgressHud = true, bool fromBackground = false)
        {
			// With the mrt_location_services setting on, missing permission is not requested here.
			var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);

            // Check Permissions and request the Location Services Alert if needed
            if (status != PermissionStatus.Granted && !Settings["mrt_location_services"].BoolValue)
            {
                // Check if we allowed background or request was cancelled
                if (fromBackground || !(await TinyIoC.TinyIoCContainer.Current.Resolve<ILocationService>().RequestLocation()))
                {
                    // Background refreshes never prompt; a declined or cancelled prompt leaves
                    // Offers null, which shows the no-offers state.
                    Offers = null;

                    return;
                }
                // Read again after the prompt, since granting permission changes which branch runs
                // below.
                status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
            }

            if (showProgressHud)
            {
                TinyIoCContainer.Current.Resolve<IProgressHud>().Show("Loading Offers");
            }

            try
            {
                var locator = CrossGeolocator.Current;

                // Check if we have location access
                if (locator.IsGeolocationEnabled && locator.IsGeolocationAvailable && (status == PermissionStatus.Granted))
                {
                    ShowDistancePicker = true;

                    // Waits at most ten seconds for a position fix.
                    var position = await locator.GetPositionAsync(TimeSpan.FromMilliseconds(10000));

                    LocalSpan = MapSpan.FromCenterAndRadius(new Position(position.Latitude, position.Longitude), Distance.FromMiles(SelectedRadius));

                    // Span was just set through LocalSpan, so these bounds match the current
                    // position and radius.
                    var bounds = Span.GetBoundingBox();

                    var response = await Api.GetCardholderOffersLocationsInBox(Singleton<UserController>.Instance.CardnumberStripped, bounds);

                    if (response?.Data != null)
                    {
                        // The filter is lazy: the loop below and the ObservableCollection
                        // constructor each run it again over the same response objects, so the
                        // distances written in the loop are still there when sorting. An offer
                        // must be enabled, already displayable as of now with the time of day
                        // included, and either have no end date or end today or later.
                        var newOffers = response.Data.Where(o =>
                            o.Enabled &&
                            (o.DisplayDate <= DateTime.Now) &&
                            ((o.EndDate == DateTime.MinValue) || (o.EndDate.Date >= DateTime.Now.Date)));

                        var currentPosition = new Position(position.Latitude, position.Longitude);

                        foreach (var offer in newOffers)
                        {
                            // Each location comes from the first pair of each OfferedAt
                            // dictionary.
                            offer.ShortestDistance = findShortestDistance(currentPosition, offer.OfferedAt.Select(o => o.FirstOrDefault().Value));
                        }

                        // Keeps offers within the radius, nearest first. With SelectedRadius 10,
                        // locations at 12 and 25 give a shortest distance of 12, down from the
                        // starting 20, so the offer is dropped; an offer with no locations keeps
                        // 20 and is dropped too.
                        Offers = new ObservableCollection<Offer>(newOffers.Where(o => o.ShortestDistance <= SelectedRadius).OrderBy(o => o.ShortestDistance));

                        // The tobacco entry is added after distance filtering, so it heads the
                        // list whenever the response names its provider with a non-blank URL;
                        // tapping it navigates because it has an OfferUrl.
                        var tobacco_provider_name = SM["special_offers_tobacco_provider"];

                        // Add tobacco special offers (if applicable)
                        if ((response.SpecialOffers != null) && response.SpecialOffers.ContainsKey(tobacco_provider_name) && !string.IsNullOrWhiteSpace(response.SpecialOffers[tobacco_provider_name]))
                        {
                            // offers is the field just assigned through Offers, so this insert
                            // fires the collection handler and updates ShowNoOffers.
                            offers.Insert(0, new Offer()
                            {
                                Description = SM["special_offers_tobacco_title"],
                                Subtitle = SM["special_offers_tobacco_subtitle"],
                                OfferUrl = response.SpecialOffers[tobacco_provider_name],
                                IsTobacco = true
                            });
                        }
                    }
                    else
                    {
                        // In this branch, missing data sets Offers to null rather than to an empty
                        // list; both show the no-offers state.
                        Offers = null;
                    }
                }
                else if (Settings["mrt_location_services"].BoolValue)
                {
                    ShowDistancePicker = false;

                    // No position is used here: the distance picker hides, offers cover a fixed
                    // USA box, and they keep the response order.
                    var response = await Api.GetCardholderOffersLocationsInBox(Singleton<UserController>.Instance.CardnumberStripped, LocationController.BOUNDS_USA);

                    if (response?.Data != null)
                    {
                        // Unlike the position branch, the start date is compared by calendar day,
                        // so an offer shows from the start of its first day.
                        var newOffers = response.Data.Where(o =>
                        {
                            // Offer enabled
                            if (o.Enabled)
                            {
                                // Offer start date has passed
                                if (o.DisplayDate.Date <= DateTime.Now.Date)
                                {
                                    // Offer expiration date has *not* passed
                                    return (o.EndDate == DateTime.MinValue) || (o.EndDate.Date >= DateTime.Now.Date);
                                }
                            }

                            return false;
                        });

                        Offers = new ObservableCollection<Offer>(newOffers);

                        var tobacco_provider_name = SM["special_offers_tobacco_provider"];

                        // Add tobacco special offers (if applicable)
                        if ((response.SpecialOffers != null) && response.SpecialOffers.ContainsKey(tobacco_provider_name) && !string.IsNullOrWhiteSpace(response.SpecialOffers[tobacco_provider_name]))
                        {
                            offers.Insert(0, new Offer()
                            {
                                Description = SM["special_offers_tobacco_title"],
                                Subtitle = SM["special_offers_tobacco_subtitle"],
                                OfferUrl = response.SpecialOffers[tobacco_provider_name],
                                IsTobacco = true
                            });
                        }
                    }
                    else
                    {
                        Offers = new ObservableCollection<Offer>();
                    }

                    if (showProgressHud)
                    {
                        TinyIoCContainer.Current.Resolve<IProgressHud>().Dismiss();
                    }
                }
                else
                {
                    // With neither position nor the setting, the list becomes empty rather than
                    // null.
                    Offers = new ObservableCollection<Offer>();
                }
            }
            finally
            {
                // Runs on success and on exceptions alike, so the HUD shown above is dismissed
                // however the try block ends.
                if (showProgressHud)
                {
                    TinyIoCContainer.Current.Resolve<IProgressHud>().Dismiss();
                }
            }
        }

        double findShortestDistance(Position currentPosition, IEnumerable<OfferLocation> locations)
        {
            // Starts at twice the radius, so a value that is never improved always lies outside
            // the radius and the caller drops the offer; an empty set of locations returns this
            // value unchanged.
            double shortestDistance = SelectedRadius * 2;

            foreach (var l in locations)
            {
                var loc = new Position(l.Latitude, l.Longitude);

                var distance = currentPosition.DistanceTo(loc);

                if (distance < shortestDistance)
                {
                    shortestDistance = distance;
                }
            }

            return shortestDistance;
        }

        public override void OnViewDisappearing()
        {
            base.OnViewDisappearing();
        }
    }
}
