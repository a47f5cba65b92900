/*
 * Intro page for the PUC flow. When a product is present, it shows the title, product info and
 * description. Its add-device button stores the shared source setting back into
 * SetupConductor.Parameters and advances to the next component.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.PUC;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.PUC;

public class PUCIntroPageModel : ImageTextArchetypeViewModel
{
    private readonly RelayCommand _pucAddDeviceCommand;
    private PUCSourceSetting _setting;

    public PUCIntroPageModel()
    {
        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(FeatureResources.PUCAddDevice, new RelayCommand(GoToPUCAddDevice));
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var product = SetupConductor.Parameters.Product;
        // Without a product, no setting is read and the page text stays unset, so the button then
        // stores a null setting.
        if (product != null)
        {
            _setting = SetupConductor.Parameters.PUCSourceSetting;
            PageTitle = FeatureResources.PUCTitle;
            ProductInfo = product.ProductInfo;
            FormattedText = new FormattedText(FeatureResources.PUCIntroDescription);
        }

        return base.OnViewInitializedAsync(parameters);
    }

    private void GoToPUCAddDevice()
    {
        // Writes the setting back so that the next component reads the same instance.
        SetupConductor.Parameters.PUCSourceSetting = _setting;
        SetupConductor.NextComponentAsync();
    }
}
