/*
 * Reuses the whole product control page unchanged, only with a ForcedProductControlPageViewModel.
 */
using OneApp.PageModels.ProductControl;

namespace OneApp.Pages.ProductControl;

public class ForcedProductControlPage : ProductControlPage
{
    public ForcedProductControlPage(ForcedProductControlPageViewModel model) : base(model)
    {
    }
}
