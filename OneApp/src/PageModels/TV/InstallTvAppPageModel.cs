/*
 * Setup step page that shows a product image and text about installing a TV app, with a single
 * Next button that advances the setup flow through the SetupConductor. The GoToAppPage attribute
 * pairs it with AppPage.RestartTv, and on init it takes the product from the conductor's
 * parameters to show its large image.
 */
using System.ComponentModel;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Setup.Attributes;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.TV;

[GoToAppPage(AppPage.InstallTvApp, AppPage.RestartTv)]
[EditorBrowsable(EditorBrowsableState.Never)]
internal class InstallTvAppPageModel : ImageContentArchetypeViewModel
{
    private IProduct? _product;

    public InstallTvAppPageModel()
    {
        PageTitle = FeatureResources.InstallMelteFenLGTVHeader;
        // A static footer with one secondary button, whose GuardedRelayCommand wraps Next.
        FooterViewModel.IsStatic = true;
        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralNext, new GuardedRelayCommand(Next));
    }

    /// <summary>
    /// Description of install Ralvinex app on LG TV
    /// </summary>
    public FormattedText DescriptionText => new (FeatureResources.InstallMelteFenLGTVBody, false);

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
