/*
 * Builds each offer row in code. The selector hands every item the same cached DataTemplate of
 * OfferCell, and each cell binds its image, labels, button and stack to properties of the row's
 * BindingContext by name. Orientation, spacing, image width and which parts show all come from
 * those bound properties, so a row changes shape when its bound object changes, not through the
 * selector.
 */
using Xamarin.Forms;

namespace ZenleNia
{
    /// <summary>
    /// Gives every offer the offer cell; the cell's bindings follow the offer's expanded state.
    /// </summary>
    public class OfferCellDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Created once per selector and returned for every item, so all rows share one cell type.
        /// </summary>
        readonly DataTemplate offerTemplate = new DataTemplate(typeof(OfferCell));

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return offerTemplate;
        }
    }

    /// <summary>
    /// One offer row: image, title, subtitle, expiry, location count and the find-locations button.
    /// </summary>
    public class OfferCell : ViewCell
    {
        public OfferCell()
        {
            var image = new Image();
            image.SetBinding(Image.SourceProperty, "ImageUrl");
            image.SetBinding(VisualElement.IsVisibleProperty, "ImageVisible");
            image.SetBinding(VisualElement.WidthRequestProperty, "ImageSize");

            var description = new Label();
            description.SetBinding(Label.TextProperty, "Description");
            var subtitle = new Label();
            subtitle.SetBinding(Label.TextProperty, "Subtitle");
            var expiration = new Label();
            expiration.SetBinding(Label.TextProperty, "ExpirationDate");
            var numberOfLocations = new Label();
            numberOfLocations.SetBinding(Label.TextProperty, "NumberOfLocations");
            numberOfLocations.SetBinding(VisualElement.IsVisibleProperty, "NumLocationsVisible");

            var showLocations = new Button();
            // The path indexes the context's SM property with the key
            // special_offers_find_locations, and that indexer supplies the button text.
            showLocations.SetBinding(Button.TextProperty, "SM[special_offers_find_locations]");
            showLocations.SetBinding(Button.CommandProperty, "ShowLocations");
            showLocations.SetBinding(VisualElement.IsVisibleProperty, "IsExpanded");

            var stack = new StackLayout { Children = { image, description, subtitle, expiration, numberOfLocations, showLocations } };
            stack.SetBinding(StackLayout.OrientationProperty, "Orientation");
            stack.SetBinding(StackLayout.SpacingProperty, "StackSpacing");
            View = stack;
        }
    }
}
