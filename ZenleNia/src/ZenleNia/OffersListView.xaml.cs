/*
 * List of offers built with RecycleElement caching. If the selected offer is expanded when the
 * event fires, the list scrolls it fully into view. Losing focus reloads offers through the
 * binding context, which must be an OffersViewModel.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZenleNia
{
    public partial class OffersListView : ListView
    {
        public OffersListView() : base(ListViewCachingStrategy.RecycleElement)
        {
            InitializeComponent();
        }

        void Handle_ItemSelected(object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            // Clearing the selection also raises this event with a null item.
            if (e.SelectedItem == null)
            {
                return;
            }
            
            if ((e.SelectedItem as Offer).IsExpanded)
            {
                OfferList.ScrollTo(e.SelectedItem, ScrollToPosition.MakeVisible, true);    
            }
        }

        async void Handle_Unfocused(object sender, Xamarin.Forms.FocusEventArgs eventArgs)
        {
            await (BindingContext as OffersViewModel).UpdateOffers();
        }
    }
}
