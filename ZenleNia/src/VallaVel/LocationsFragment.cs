using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Interop;
using ZenleNia;
using ZenleNia.Behavior;
using ZenleNia.Logging;
using Microsoft.AppCenter.Crashes;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Gms.Maps.GoogleMap;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using System.Diagnostics;
using System.Threading;

namespace VallaVel
{
    public class LocationsFragment : Android.Support.V4.App.Fragment, IOnMapReadyCallback, ILocationScreenBehavior, ILocationListener
    {
        readonly LocationController _locationController = Singleton<LocationController>.Instance;

        private EditText locationInput;
        private TextView listSwitch;
        private ImageButton locate;

        private MapView mapView;
        private GoogleMap map;

        private bool listDisplayed;
        private ListView locationListView;

        private Dictionary<int, Marker> markers = new Dictionary<int, Marker>();
        private Android.Locations.Location currentLocation;
        private bool ignoreNextSearch;

        public Bundle hackSavedInstance;
        private LocationManager locationManager;
        private Marker userPin;

        private Snackbar error;
        private LocationScreenCoordinator coordinator;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Maps must be initialized before any BitmapDescriptorFactory call, which UpdateMarks
            // and MoveUserPin make.
            MapsInitializer.Initialize(Activity.ApplicationContext);
            // Kept so OnCreateView can hand the saved state to MapView.OnCreate, even when the
            // view is recreated without a fresh bundle.
            hackSavedInstance = savedInstanceState;
            // Unsubscribed in OnDestroy. Without that, the controller singleton would keep this
            // fragment alive and call into a dead Activity.
            _locationController.PropertyChanged += LocationsChanged;
            locationManager = Activity.GetSystemService(Context.LocationService) as LocationManager;
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        protected void StartListeningForLocationChanges()
        {
            // Set up the criteria we will use to select a provider.
            var criteria = new Criteria();
            var bestProvider = locationManager.GetBestProvider(criteria, true);
            // The passive provider never produces fixes on its own, so it is treated like having
            // no provider and the indefinite error snackbar is shown. enabledOnly = true excludes
            // providers the user has turned off.
            if (bestProvider != null && bestProvider != LocationManager.PassiveProvider)
            {
                // We can use the provider immediately to get an updated fix.
                currentLocation = GetLastKnownLocation();

                // Request updated fixes every 2 seconds, provided they are at least 1 meter apart.
                locationManager.RequestLocationUpdates(bestProvider, 2000, 1, this);
                // Dismisses a snackbar left from an earlier failed start or network error once a
                // usable provider exists.
                if (error != null)
                {
                    error.Dismiss();
                }
            }
            else
            {
                error = Snackbar.Make(Activity.FindViewById(global::Android.Resource.Id.Content), GetString(Resource.String.locations_problem_retrieving_error), Snackbar.LengthIndefinite);
                error.Show();
            }
        }

        protected void StopListeningForLocationChanges()
        {
            // Stop listening so we don't burn through the users battery.
            locationManager.RemoveUpdates(this);
        }

        // Called when we have a new location fix.
        public void OnLocationChanged(Android.Locations.Location location)
        {
            currentLocation = location;
        }

        // Called when the user disables GPS.
        public void OnProviderDisabled(string provider)
        {
        }

        // Called when the user enables GPS.
        public void OnProviderEnabled(string provider)
        {
        }

        // Called some time after we lose/obtain a lock on GPS.
        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Locations, container, false);
            coordinator = new LocationScreenCoordinator(this);
            mapView = view.FindViewById<MapView>(Resource.Id.map);

            // Initialize location input.
            locationInput = view.FindViewById<EditText>(Resource.Id.LocationInput);

            // Initialize the "locate" button.
            locate = view.FindViewById<ImageButton>(Resource.Id.LocateMe);
            locate.Click += (sender, e) =>
            {
                // CenterMap dereferences map directly, so a tap before OnMapReady or before any
                // fix does nothing.
                if (map != null && currentLocation != null)
                    CenterMap(currentLocation.Latitude, currentLocation.Longitude);
            };

            // Initialize the "x" character to clear the location input field.
            view.FindViewById<TextView>(Resource.Id.ClearLocationInput).Click += delegate { locationInput.Text = ""; };

            // Initialize other buttons.
            listSwitch = view.FindViewById<TextView>(Resource.Id.SwitchMapButton);
            locationListView = view.FindViewById<ListView>(Resource.Id.LocationList);
            var search = view.FindViewById<TextView>(Resource.Id.SearchButton);

            // Setup the table and grab the list of locations.
            SetupListView();

            // On tablet landscape the list and map are always shown together, so the toggle and
            // search buttons are hidden. In that layout a search starts only from the keyboard's
            // search action.
            if (IsTabletLandscape())
            {
                // On a tablet, hide the list switch and search buttons but show the locate button.
                listSwitch.Visibility = ViewStates.Gone;
                search.Visibility = ViewStates.Gone;
                locate.Visibility = ViewStates.Visible;
                locationListView.Visibility = ViewStates.Visible;
            }
            else
            {
                listSwitch.Click += (sender, e) =>
                {
                    coordinator.OnSwitchButtonClicked();
                };

                search.Click += (sender, e) =>
                {
                    SearchLocation(locationInput.Text);
                };

                // Hide the table.
                HideList();
            }

            // Only the IME search action is consumed. Other editor actions fall through to default
            // handling.
            locationInput.EditorAction += (sender, e) => {
                e.Handled = false;
                if (e.ActionId == ImeAction.Search)
                {
                    // Search when you press the search button.
                    SearchLocation(locationInput.Text);
                    e.Handled = true;
                }
            };

            // MapView requires its lifecycle calls to be forwarded. OnResume, OnPause,
            // OnSaveInstanceState, OnLowMemory and OnDestroy below do this for the remaining
            // events.
            mapView.OnCreate(hackSavedInstance);
            mapView.GetMapAsync(this);

            return view;
        }

        // Called when the Google Map is ready.
        public void OnMapReady(GoogleMap googleMap)
        {
            map = googleMap;
            // Each camera move dismisses any error snackbar and, unless suppressed, re-queries
            // locations for the visible region.
            map.CameraChange += (sender, e) => {
                if(error != null)
                {
                    error.Dismiss();
                }
                CameraMoved();
            };
            map.MarkerClick += (sender, e) =>
            {
                // Ignore the next camera move event that this marker click will cause (this is already a
                // search and another one isn't needed).
                ignoreNextSearch = true;

                // Show the Info Window and highlight the correct row in the table.
                e.Marker.ShowInfoWindow();
                SelectLocationInTable(e.Marker.Id);
            };
            map.InfoWindowClick += (sender, e) =>
            {
                if (IsPortrait())
                {
                    // When you click on the Info Window, switch to the list.
                    ShowList();
                }
            };

            // Move the camera to the user's location if we have one.
            if (currentLocation != null)
            {
                // The fix was taken in OnResume, which may run before the map is ready. This
                // centers on it once the map arrives.
                CenterMap(currentLocation.Latitude, currentLocation.Longitude);
                MoveUserPin(currentLocation.Latitude, currentLocation.Longitude);
            }
        }

        /// <summary>
        /// Scrolls through the list of locations and highlights the one that corresponds to a specific
        /// marker on the map.
        /// </summary>
        /// <param name="id"></param>
        private void SelectLocationInTable(string id)
        {
            // Find the location that corresponds to the marker that was clicked on.
            if (!markers.Any(x => x.Value.Id == id))
            {
                return;
            }

            // The key is the row index, because markers are keyed by position in Locations. The
            // Any check above guarantees a match, so the default key 0 is never returned by
            // mistake.
            var row = markers.FirstOrDefault(x => x.Value.Id == id).Key;

            // Select the corresponding location in the table.
            var adapter = locationListView.Adapter as LocationTableAdapter;
            adapter.SelectedItem = row;
            adapter.NotifyDataSetChanged();

            // Scroll through the table to show the selected location.
            // Scrolls the selected row into view with a 100 pixel offset from the top of the list.
            locationListView.SmoothScrollToPositionFromTop(row, 100);
        }

        /// <summary>
        /// Checks whether the device is a tablet in landscape mode.
        /// </summary>
        /// <returns></returns>
        private bool IsTabletLandscape()
        {
            return ((DordeBex)Activity).IsTabletLandscape();
        }

        /// <summary>
        /// Checks whether we're in portrait mode (or in a small window if using multi-window mode).
        /// </summary>
        /// <returns></returns>
        private bool IsPortrait()
        {
            return !IsTabletLandscape();
        }

        /// <summary>
        /// When the locations change, refresh the map and table.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocationsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change to Locations triggers the refresh. Other property names are ignored.
            if (e.PropertyName == nameof(_locationController.Locations))
            {
                // PropertyChanged may be raised off the UI thread. The adapter, the coordinator
                // and the map markers must all be touched on the UI thread.
                Activity.RunOnUiThread(() =>
                {
                    // A new adapter replaces the old one, so any highlighted row resets to -1,
                    // meaning nothing is selected.
                    locationListView.Adapter = CreateArrayAdapter();
                    coordinator.OnLocationCountChange();
                    UpdateMarks();
                });
            }
        }

        private void HideList()
        {
            listDisplayed = false;
            listSwitch.Text = GetString(Resource.String.locations_to_list_button);
            locate.Visibility = ViewStates.Visible;
            locationListView.Visibility = ViewStates.Gone;
        }

        private void ShowList()
        {
            // Show the list and hide the map. First, turn the label back to "Map".
            listDisplayed = true;
            listSwitch.Text = GetString(Resource.String.locations_to_map_button);

            // Keep the locate me button hidden because the list will be covering it up.
            locate.Visibility = ViewStates.Invisible;
            locationListView.Visibility = ViewStates.Visible;
        }

        // Initialize the list view.
        private void CreateListView()
        {
            // Initialize and style the list view.
            locationListView = new ListView(Activity);

            // Get rid of the dividing line between each location, so they blend together.
            locationListView.Divider = new ColorDrawable(Color.Transparent);
            locationListView.DividerHeight = 15;

            // Setup the list view.
            SetupListView();
        }

        /// <summary>
        /// Sets up the list of locations.
        /// </summary>
        private void SetupListView()
        {
            // If the table is empty, create a table with no items so we don't crash.
            locationListView.Adapter = CreateArrayAdapter();
            locationListView.ItemClick += (sender, e) =>
            {
                // e.Id indexes straight into the current Locations sequence. If Locations is null
                // or shrinks between the adapter build and the tap, this throws.
                var clickedItem = _locationController.Locations.ToList()[(int)e.Id];
                
                // Update the list to highlight the tapped table row and refresh.
                var tableAdapter = locationListView.Adapter as LocationTableAdapter;
                tableAdapter.SelectedItem = e.Position;
                tableAdapter.NotifyDataSetChanged();

                // Switch back to the map if we're in portrait.
                if (IsPortrait())
                {
                    HideList();
                }

                // Move the map camera to the position of the table item that they clicked on.
                ignoreNextSearch = true;
                CenterMap(clickedItem.Latitude, clickedItem.Longitude);

                // Show the info box.
                markers[(int)e.Id].ShowInfoWindow();
            };
        }

        private LocationTableAdapter CreateArrayAdapter()
        {
            // If we have no locations, just pass in an empty list.
            var locations = _locationController.Locations == null
                ? new List<ZenleNia.Location>()
                : _locationController.Locations.ToList();

            // SelectedItem -1 means no row is highlighted. A null Locations gives an empty list,
            // so the adapter never receives null.
            return new LocationTableAdapter(Activity, locations) { SelectedItem = -1 };
        }

        /// <summary>
        /// Hides the entire table of locations.
        /// </summary>
        private void RemoveListView()
        {
            locationListView.Visibility = ViewStates.Gone;
        }

        private Android.Locations.Location GetLastKnownLocation()
        {
            var providers = locationManager.GetProviders(true).ToList();
            Android.Locations.Location bestLocation = null;
            foreach (var provider in providers)
            {
                var locationGuess = locationManager.GetLastKnownLocation(provider);
                if (locationGuess != null)
                {
                    // A lower Accuracy value is a smaller error radius in meters. The most precise
                    // last-known fix wins regardless of its age. Returns null when no enabled
                    // provider has a cached fix.
                    if (bestLocation == null || locationGuess.Accuracy < bestLocation.Accuracy)
                    {
                        bestLocation = locationGuess;
                    }
                }
            }
            return bestLocation;
        }

        /// <summary>
        /// Searches for various locations based on a text input. If not found, it displays an error toast.
        /// </summary>
        /// <param name="location"></param>
        private void SearchLocation(string location)
        {
            if (error != null)
            {
                error.Dismiss();
            }

            // One postal code is rewritten to another before geocoding.
            if (location == "83301")
            {
                location = "83303";
            }

            // The geocoder call blocks on network I/O, so it runs on a worker thread and every UI
            // touch is marshalled back with RunOnUiThread. Only Java.IO.IOException surfaces to
            // the user; any other exception is swallowed, leaving no toast and no snackbar.
            new Thread(() => {
                try
                {
                    var geoCoder = new Geocoder(Activity);
                    // Asks for at most 3 results inside a box from latitude 13.974 to 74.2 and
                    // longitude -169.2 to -51.6. The box only biases the search, so results
                    // outside it can still arrive, which is why the country filter follows. No
                    // match may come back as null instead of an empty list.
                    var address = (geoCoder.GetFromLocationName(location, 3, 13.974, -169.2, 74.2, -51.6) ?? new List<Address>()).ToList();

                    // Stop searching for things outside of North America.
                    address = address.Where(A => A.CountryName != null && (A.CountryName == "Canada" || A.CountryName == "United States" || A.CountryName == "Mexico")).ToList();

                    if (address.Count > 0)
                    {
                        // Hide the keyboard.
                        Activity.RunOnUiThread(() => {
                            var imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                            imm.HideSoftInputFromWindow(locationInput.WindowToken, 0);

                            // Go to the first search result.
                            CenterMap(address[0].Latitude, address[0].Longitude);
                        });
                    }
                    else
                    {
                        // In case there are no search results, display a toast with an error.
                        Activity.RunOnUiThread(() => {
                            // The not-found message fills the entered text into the resource
                            // string through FormatWith using the property name location.
                            Toast.MakeText(Activity, $"{GetString(Resource.String.locations_not_found).FormatWith(new { location })}", ToastLength.Short).Show();
                        });
                    }
                }
                catch (Exception e)
                {
                    if (e is Java.IO.IOException)
                    {
                        // Hide the keyboard.
                        Activity.RunOnUiThread(() => {
                            var imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                            imm.HideSoftInputFromWindow(locationInput.WindowToken, 0);

                            // Display an error that we had trouble loading the search rseuilts.
                            error = Snackbar.Make(Activity.FindViewById(global::Android.Resource.Id.Content), GetString(Resource.String.global_network_problem_short_error), Snackbar.LengthIndefinite);
                            error.Show();
                        });
                    }
                }
            }).Start();
        }

        /// <summary>
        /// Moves the map to center on a specific location.
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        private void CenterMap(double latitude, double longitude)
        {
            var position = new LatLng(latitude, longitude);
            // Zoom level 12 is used for every jump: the user's position, a search result and a
            // tapped row.
            map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(position, 12));
        }

        /// <summary>
        /// Removes the marker at the user's position and adds a new one at the target location.
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        private void MoveUserPin(double latitude, double longitude)
        {
            // Only one user pin exists at a time. The old one is removed before a new one is
            // added.
            if (userPin != null)
            {
                userPin.Remove();
            }

            var position = new LatLng(latitude, longitude);
            var options = new MarkerOptions();

            // Move it to the user's location.
            options.SetPosition(position);

            var typedValue = new TypedValue();
            Resources.GetValue(Resource.Color.marker_hue, typedValue, true);
            var hue = typedValue.Float;

            var icon = BitmapDescriptorFactory.FromResource(Resource.Drawable.your_location_pin);
            options.SetIcon(icon);

            userPin = map.AddMarker(options);
        }

        private void CameraMoved()
        {
            // A marker tap or a list tap moves the camera itself and sets this flag first, so the
            // one camera change it causes does not fire a second box search. The flag clears after
            // a single event.
            if (ignoreNextSearch)
            {
                ignoreNextSearch = false;
                return;
            }

            // SearchBox takes west longitude, north latitude, east longitude, south latitude in
            // that order. Reordering these four values would query the wrong rectangle.
            var bounds = map.Projection.VisibleRegion.LatLngBounds;
            var westLongitude = bounds.Southwest.Longitude;
            var northLatitude = bounds.Northeast.Latitude;
            var eastLongitude = bounds.Northeast.Longitude;
            var southLatitude = bounds.Southwest.Latitude;

            // Issue an even that triggers a table refresh.
            _locationController.SearchBox(westLongitude, northLatitude, eastLongitude, southLatitude);
        }

        /// <summary>
        /// Updates the map's marks according to the new list of locations received
        /// from the location controller.
        /// </summary>
        private void UpdateMarks()
        {
            // Remove all of the old markers.
            markers.Values.ToList().ForEach(x => x.Remove());
            // A fresh dictionary replaces the old one after each marker is removed from the map,
            // so no key can point at a marker that has left the map.
            markers = new Dictionary<int, Marker>();

            // Add each location on the map. This also attaches unique ID's to each marker.
            var locations = _locationController.Locations?.ToList();
            // Markers are keyed by their index in the Locations sequence, and the list's item
            // click uses e.Id as that same key. Both rely on Locations enumerating in a stable
            // order between the adapter rebuild and this loop.
            for (int i = 0; i < _locationController.Locations?.Count(); i++)
            {
                var location = locations[i];

                var icon = BitmapDescriptorFactory.FromResource(Resource.Drawable.location_pin);
                var options = new MarkerOptions()
                    .SetTitle(location.Name)
                    .SetPosition(new LatLng(location.Latitude, location.Longitude))
                    .SetIcon(icon);

                // Show a message to tap the marker for more info on phones.
                if (IsPortrait())
                {
                    options.SetSnippet(GetString(Resource.String.locations_marker_tap_for_more_info));
                }

                var marker = map.AddMarker(options);
                markers.Add(i, marker);
            }
        }

        #region Life Cycle Events

        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }

        public override void OnResume()
        {
            base.OnResume();
            StartListeningForLocationChanges();
            mapView.OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();
            StopListeningForLocationChanges();
            mapView.OnPause();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            mapView.OnSaveInstanceState(outState);
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            mapView.OnLowMemory();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            mapView.OnDestroy();

            if (error != null)
            {
                error.Dismiss();
            }

            Logger.Debug("Calling LocationFragment.OnDestory()");
            _locationController.PropertyChanged -= LocationsChanged;
        }
        #endregion

        #region Implementation of ILocationScreenBehavior
        /// <summary>
        /// Returns 0 rather than throwing while Locations is still null.
        /// </summary>
        int ILocationScreenBehavior.LocationCount
        {
            get
            {
                if(_locationController.Locations != null)
                {
                    return _locationController.Locations.Count();
                }

                return 0;
            }
        }

        bool ILocationScreenBehavior.IsPortrait
        {
            get
            {
                return IsPortrait();
            }
        }

        string ILocationScreenBehavior.SwitchButtonText
        {
            get
            {
                return listSwitch.Text;
            }

            set
            {
                listSwitch.Text = value;
            }
        }

        bool ILocationScreenBehavior.IsSwitchButtonVisible
        {
            get
            {
                return listSwitch.Visibility == ViewStates.Visible;
            }

            set
            {
                // Hiding uses Gone rather than Invisible, so the freed space collapses. This
                // differs from ShowList, which leaves the locate button Invisible.
                listSwitch.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        bool ILocationScreenBehavior.IsLocateMeButtonVisible
        {
            get
            {
                return locate.Visibility == ViewStates.Visible;
            }

            set
            {
                locate.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        bool ILocationScreenBehavior.IsLocationListVisible
        {
            get
            {
                return listDisplayed;
            }

            set
            {
                if(value)
                {
                    ShowList();
                }
                else
                {
                    HideList();
                }
            }
        }
        #endregion
    }
}
