/*
 * Shows the supported speakers through the list archetype as it is, adding nothing beyond its view
 * model.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.InfoDetails;

namespace OneApp.Pages.Products.InfoDetails
{
    public class ProductSupportedSpeakersView : ListArchetype
    {
        public ProductSupportedSpeakersView(ProductSupportedSpeakersViewModel viewModel) : base(viewModel)
        {
        }
    }
}
