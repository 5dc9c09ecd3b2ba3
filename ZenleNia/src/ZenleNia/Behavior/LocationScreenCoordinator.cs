namespace ZenleNia.Behavior
{
    /// <summary>
	/// Location screen coordinator.
	/// </summary>
    public class LocationScreenCoordinator
    {
        /// <summary>
		/// Gets or sets the behavior.
		/// </summary>
		/// <value>The behavior.</value>
		public ILocationScreenBehavior Behavior { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ZenleNia.Behavior.LocationScreenCoordinator"/> class.
		/// </summary>
        /// <param name="behavior">Behavior.</param>
		public LocationScreenCoordinator(ILocationScreenBehavior behavior)
        {
			Behavior = behavior;
        }

		/// <summary>
		/// Raises the switch button clicked event, toggling the visibility of the location list.
		/// </summary>
		public void OnSwitchButtonClicked()
        {
            // Each click flips the list visibility; the map or list state lives only in Behavior.
            this.Behavior.IsLocationListVisible = !this.Behavior.IsLocationListVisible;
        }

        /// <summary>
        /// Raised when the number of locations in a location list changed
        /// </summary>
        public void OnLocationCountChange()
        {
            // The switch shows only in portrait with at least one location. An orientation change
            // needs this called again to take effect.
            this.Behavior.IsSwitchButtonVisible = this.Behavior.IsPortrait && this.Behavior.LocationCount > 0;
        }
    }
}
