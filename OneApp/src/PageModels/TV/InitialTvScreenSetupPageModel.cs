/*
 * The opening page of a TV screen setup flow. It sets a title and a static footer whose hero Start
 * button moves the setup conductor on to its next component. It also exposes start, body and
 * description strings for the view to bind, and takes its product image from the product in the
 * conductor's parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using OneApp.Controls.ViewModels.BasicViewModels;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.TV;

internal class InitialTvScreenSetupPageModel: ImageContentArchetypeViewModel
{
    private IProduct? _product;

    public InitialTvScreenSetupPageModel()
    {
        PageTitle = FeatureResources.EnableBOModeTitle;
        FooterViewModel.IsStatic = true;
        FooterViewModel.UseHeroButton(FeatureResources.GeneralStart, new Command(Next));
    }

    public string PrimaryButtonContent => FeatureResources.GeneralStart;

    public string BodyText => FeatureResources.EnableBOModeBody;

    public string DescriptionText => FeatureResources.EnableBOModeDescription;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = SetupConductor.Parameters?.Product;
        // With no conductor parameters or no product, ProductInfo is left null rather than
        // throwing.
        ProductInfo = _product?.ProductInfo;
        ProductImageType = ProductImageType.SelectYourDemoType;

        return base.OnViewInitializedAsync(parameters);
    }

    private void Next()
    {
        SetupConductor.NextComponentAsync();
    }
}
