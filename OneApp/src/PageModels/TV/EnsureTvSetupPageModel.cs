/*
 * A setup-flow page that shows a title, a description and a product image. Its static footer
 * button moves the shared setup conductor on to its next component.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.TV;

internal class EnsureTvSetupPageModel: ImageContentArchetypeViewModel
{
    private IProduct? _product;

    public EnsureTvSetupPageModel()
    {
        PageTitle = FeatureResources.EnableBOModeEnsureTVSetupTitle;
        FooterViewModel.IsStatic = true;
        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralContinue, new Command(Next));
    }

    public string DescriptionText => FeatureResources.EnableBOModeEnsureTVSetupDescription;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The product comes from the conductor's parameters at view init. If the parameters or the
        // product are null, ProductInfo ends up null through the null-conditional access.
        _product = SetupConductor.Parameters?.Product;
        ProductInfo = _product?.ProductInfo;
        ProductImageType = ProductImageType.SelectYourDemoType;

        return base.OnViewInitializedAsync(parameters);
    }

    private void Next()
    {
        // Moves to the conductor's next component without passing any task parameter.
        SetupConductor.NextComponentAsync();
    }
}
