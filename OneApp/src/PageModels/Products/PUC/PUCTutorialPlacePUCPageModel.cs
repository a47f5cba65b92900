/*
 * One step of the PUC tutorial in a setup flow. On view initialization it takes the PUC source
 * setting and the product from the setup conductor's parameters. It then puts the setting's output
 * letter into both the page title and the description. The Next button writes the setting back
 * into the parameters and moves the conductor on to the next component.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.PUC;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.PUC;

public class PUCTutorialPlacePUCPageModel : ImageTextArchetypeViewModel
{
    private readonly RelayCommand _goToConnectedDeviceCommand;
    /// <summary>
    /// Assigned in OnViewInitializedAsync from the setup parameters.
    /// </summary>
    private PUCSourceSetting _setting = null!;

    public PUCTutorialPlacePUCPageModel()
    {
        _goToConnectedDeviceCommand = new RelayCommand(GoToConnectedDevice);
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralNext, _goToConnectedDeviceCommand);
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _setting = SetupConductor.Parameters.PUCSourceSetting!;
        ProductInfo = SetupConductor.Parameters.Product!.ProductInfo;

        // Convert turns the output into the text that fills the resource's placeholder. Output A
        // inserts FeatureResources.PUCA; a null setting gives a null output, and that inserts an
        // empty string.
        PageTitle = FeatureResources.PUCTutorialPlacePUC.SafeFormat(Convert(_setting?.PUCSetting.Output));
        FormattedText = new FormattedText(FeatureResources.PUCTutorialPlacePUCDescription.SafeFormat(Convert(_setting?.PUCSetting.Output)), false);

        return base.OnViewInitializedAsync(parameters);
    }

    private void GoToConnectedDevice()
    {
        // The same setting object read at initialization is stored back before advancing.
        SetupConductor.Parameters.PUCSourceSetting = _setting;
        // The returned task is not awaited, and null is passed as the argument.
        SetupConductor.NextComponentAsync(null);
    }

    /// <summary>
    /// Only A and B map to text; null and any other value return an empty string.
    /// </summary>
    private string Convert(PUCSettingsOutput? output)
    {
        switch (output)
        {
            case PUCSettingsOutput.A:
                return FeatureResources.PUCA;
            case PUCSettingsOutput.B:
                return FeatureResources.PUCB;
            default:
                return string.Empty;
        }
    }
}
