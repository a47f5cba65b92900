/*
 * Shows the stereo-pair intro page and offers two footer actions. Start advances to the next setup
 * component, and Skip skips the current setup phase. When setup parameters exist, the page also
 * shows an amp image and the product's info. The body text is the description, formatted with the
 * product type's display name, followed by a warning.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Features.ProductSetup.StereoPair;

public class StereoPairMozartWelcomeViewModel : ImageTextArchetypeViewModel
{
    public StereoPairMozartWelcomeViewModel()
    {
        PageTitle = FeatureResources.StereoPairingTitle;
        
        FooterViewModel.IsStatic = true;
        
        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralSkip,
            new GuardedRelayCommand(Skip));
        
        FooterViewModel.UsePrimaryButton(FeatureResources.StereoPairMozartStartStereoPair,
            new GuardedRelayCommand(NextScreen));
    }

    /// <summary>
    /// Reads Parameters with a null check, like OnViewInitializedAsync, which evaluates it
    /// whether or not the image is set there.
    /// </summary>
    private string StereoPairDescriptionText => FeatureResources.StereoPairMozartDescriptionText.SafeFormat(new object[]
    {
        SetupConductor?.Parameters?.Product.ProductType.DisplayName
    });

    private string StereoPairDescriptionWarningText => FeatureResources.StereoPairMozartDescriptionWarningText;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The image and product info are set only when parameters exist, but the text below is
        // built in every case.
        if (SetupConductor?.Parameters is not null)
        {
            ProductImageType = ProductImageType.Amp;
            ProductInfo = SetupConductor.Parameters.ProductInfo;
        }
        // The two empty lines separate the description from the warning.
        FormattedText = new Core.Models.Common.Text.FormattedText(StereoPairDescriptionText)
                .AddEmptyLine()
                .AddEmptyLine()
                .AddWarningText(StereoPairDescriptionWarningText);
        return base.OnViewInitializedAsync(parameters);
    }

    private async void NextScreen()
    {
        await SetupConductor.NextComponentAsync();
    }

    /// <summary>
    /// This skips the whole current setup phase, while NextScreen only moves on to the next
    /// component.
    /// </summary>
    private async void Skip()
    {
        await SetupConductor.SkipCurrentPhaseAsync();
    }
}
