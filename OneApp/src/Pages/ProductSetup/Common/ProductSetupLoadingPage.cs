/*
 * Page for the product setup loading step, with all behaviour coming from the loading archetype.
 */
using OneApp.Layouts.Archetypes.Specifics;
using OneApp.PageModels.Features.ProductSetup.Common;

namespace OneApp.Pages.ProductSetup.Common;

public class ProductSetupLoadingPage : LoadingArchetypePageBase
{
    public ProductSetupLoadingPage(ProductSetupLoadingViewModel viewModel) : base(viewModel)
    {
    }
}
