/*
 * Tutorial page that shows an image and text on connecting the PUC cable, together with the
 * product's info. The static content is set in the constructor, and product and setting are read
 * from SetupConductor.Parameters at initialization. Next writes the setting back and advances to
 * the next component.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.PUC;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.PUC;

public class PUCTutorialCablePageModel : ImageTextArchetypeViewModel
{
    private readonly RelayCommand _goToPlacePUC;
    private IProduct _product;
    private PUCSourceSetting _setting;
    public PUCTutorialCablePageModel()
    {
        _goToPlacePUC = new RelayCommand(GoToPlacePUC);
        ProductImageType = ProductImageType.PUCPreambleCable;
        PageTitle = FeatureResources.PUCTutorialConnectCable;
        FormattedText = new FormattedText(FeatureResources.PUCTutorialConnectCableDescription);
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralNext, _goToPlacePUC);
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = SetupConductor.Parameters.Product;
        // Requires Product to be set in the parameters before this page initializes, because
        // ProductInfo is read without a null check.
        ProductInfo = _product.ProductInfo;
        _setting = SetupConductor.Parameters.PUCSourceSetting;
        return base.OnViewInitializedAsync(parameters);
    }

    private void GoToPlacePUC()
    {
        // Passes the same setting on, so the following step sees what earlier steps stored.
        SetupConductor.Parameters.PUCSourceSetting = _setting;
        SetupConductor.NextComponentAsync();
    }
}
