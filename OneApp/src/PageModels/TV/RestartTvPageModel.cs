/*
 * Setup step page asking the user to restart the TV, showing the product's large image and one
 * button that moves the SetupConductor to its next component. The GoToAppPage attribute pairs it
 * with AppPage.ProductComplete.
 */
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Setup.Attributes;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.TV;

[GoToAppPage(AppPage.RestartTv, AppPage.ProductComplete)]
internal class RestartTvPageModel : ImageContentArchetypeViewModel
{
    private IProduct? _product;

    public RestartTvPageModel()
    {
        PageTitle = FeatureResources.RestartTvTitle;
        FooterViewModel.IsStatic = true;
        // The only footer button, and its command calls Next directly.
        FooterViewModel.UseSecondaryButton(FeatureResources.RestartTvButtonText, new Command(Next));
    }

    /// <summary>
    /// Description of TV
    /// </summary>
    public string DescriptionText => FeatureResources.RestartTvDescription;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // If the conductor has no parameters or no product, ProductInfo is set to null.
        _product = SetupConductor.Parameters?.Product;
        ProductInfo = _product?.ProductInfo;
        ProductImageType = Core.Models.Images.ProductImageType.Large;
        
        return base.OnViewInitializedAsync(parameters);
    }

    private void Next()
    {
        // The step change is started but not awaited, so its result and errors are not observed
        // here.
        _ = SetupConductor.NextComponentAsync();
    }
}
