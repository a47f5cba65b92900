/*
 * Drives the setup-flow software update page. The constructor starts with an "install now" hero
 * button in a static footer. OnViewInitializedAsync reads the UpdateStartedKey parameter before
 * the base runs, and the base then calls OnProductInfoSet. So _updateInProgress is already set
 * when OnProductInfoSet decides whether to offer a "later" button. InstallNow and Continue both
 * hand control to the setup conductor, and Continue does so only while the base reports no update
 * running.
 */
using System.Collections.Generic;
using OneApp.Application.Factories;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Application.SoftwareUpdate.ProductErrorHandling;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Product.Software;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

public class SetupSoftwareUpdatePageViewModel : SetupSoftwareUpdatePageViewModelBase
{
    /// <summary>
    /// Parameter key written by CreateParameters and read back in OnViewInitializedAsync.
    /// </summary>
    public const string UpdateStartedKey = "UpdateStartedKey";
    /// <summary>
    /// Decides in OnProductInfoSet whether the update is mandatory for the current product.
    /// </summary>
    private readonly KnownProductErrorEvaluator _knownProductErrorEvaluator = new();
    /// <summary>
    /// Set only from the UpdateStartedKey parameter, before the base calls OnProductInfoSet.
    /// </summary>
    private bool _updateInProgress;

    public SetupSoftwareUpdatePageViewModel(ISoftwareUpdateMonitor softwareUpdateMonitor)
        : base(softwareUpdateMonitor)
    {
        PageTitle = FeatureResources.SoftwareUpdate;
        FooterViewModel.UseContainer = true;
        FooterViewModel.IsStatic = true;
        FooterViewModel.UseHeroButton(FeatureResources.SoftwareInstallNow, new GuardedRelayCommand(InstallNow));
    }

    /// <summary>
    /// Stores the flag as its string form, so true becomes "True" and false becomes "False".
    /// </summary>
    public static Dictionary<string, string> CreateParameters(bool updateStarted)
    {
        return new Dictionary<string, string>
        {
            { UpdateStartedKey, $"{updateStarted}" }
        };
    }

    protected override void OnProductInfoSet()
    {
        BodyText = FeatureResources.SoftwareUpdateLabelInfo.SafeFormat(ProductTypeFactory.GetByProductInfo(ProductInfo).DisplayName);
        var evaluate = _knownProductErrorEvaluator.EvaluateProduct(ProductInfo);
        // "Later" is offered only when the evaluator does not require the update and none has been
        // started, so a mandatory update cannot be skipped.
        if (!evaluate.IsSetupUpdateRequired && !_updateInProgress)
        {
            FooterViewModel.UseSecondaryButton(FeatureResources.GeneralLater, new GuardedRelayCommand(LaterCommand));
        }
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        if (parameters.TryGetValue(UpdateStartedKey, out string updateStartedValue))
        {
            // Compares against the string form of true ("True"), which matches
            // CreateParameters(true); "False" or any other value leaves the default footer.
            if (updateStartedValue == $"{true}")
            {
                // Swaps the install and later buttons for Continue, since the update is already
                // running.
                _updateInProgress = true;
                FooterViewModel.RemoveHeroButton();
                FooterViewModel.RemoveSecondaryButton();
                FooterViewModel.UsePrimaryButton(FeatureResources.GeneralContinue, new GuardedRelayCommand(Continue));
            }
        }

        // Runs after the flag is set, because the base calls OnProductInfoSet during its
        // initialization.
        await base.OnViewInitializedAsync(parameters);
    }

    private async void InstallNow()
    {
        // Shows the pre-updating texts at once, before the monitor reports any progress.
        var updating = SoftwareUpdateTextProvider.GetCurrentUpdateProgressTextBlock(SetupConductor?.Parameters?.Product, new SoftwareUpdateProgress(CommonSoftwareUpdateStatesEnum.PreUpdating));
        PageTitle = updating.Title;
        BodyText = updating.ProgressText;
        MetaText = updating.AdditionalDescriptionText;

        // Replaces install and later with Continue, as on a page opened with the update already
        // started.
        FooterViewModel.RemoveHeroButton();
        FooterViewModel.RemoveSecondaryButton();
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralContinue, new GuardedRelayCommand(Continue));

        await SetupConductor?.NextComponentAsync();
    }

    private async void LaterCommand()
    {
        await SetupConductor.SkipCurrentPhaseAsync();
    }

    private async void Continue()
    {
        // IsUpdating is kept by the base from monitor progress, so Continue does nothing while an
        // update is running.
        if (!IsUpdating)
        {
            await SetupConductor.NextComponentAsync();
        }
    }
}
