/*
 * Shows the end state of a software update as a standalone page. When product info is set, it asks
 * the text provider for the text of a done-state progress and fills the title, body and meta text
 * from it. The Done button advances the setup conductor. In nightly or debug builds, a second
 * button publishes a tester-only abort message through the messenger hub and shows the overlay
 * loader for five seconds.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Pages;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Software;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Helpers;

namespace OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

/// <summary>
/// This view model is used with the <see cref="SoftwareUpdate"/> view as a standalone page
/// </summary>
public class FromSettingsSoftwareUpdatePageViewModel : SetupSoftwareUpdatePageViewModelBase
{
    #region Constructors

    public FromSettingsSoftwareUpdatePageViewModel(Application.SoftwareUpdate.Monitors.ISoftwareUpdateMonitor softwareMonitor, ITinyMessengerHub messengerHub) : base(softwareMonitor)
    {
        _messengerHub = messengerHub;
        IsUpdating = true;
        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(OneApp.Strings.FeatureResources.GeneralDone, new GuardedRelayCommand(Done), false);

        // The abort button is added only in nightly or debug builds, so other builds show only
        // Done.
        if (StaticBuildTypeManager.IsNightlyOrDebug)
        {
            FooterViewModel.UseSecondaryButton(OneApp.Strings.DebugStrings.NoNeedForTranslation("Abort (non-live)"), new RelayCommand(DeveloperOnlyAbortUpdate));
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// The messenger hub for managing messages.
    /// </summary>
    private readonly ITinyMessengerHub _messengerHub;

    #endregion

    #region Methods

    protected override void OnProductInfoSet()
    {
        // The progress is built with the done state, so the text shows completion rather than a
        // live progress value from the monitor.
        var productProgress = new SoftwareUpdateProgress(
            CommonSoftwareUpdateStatesEnum.SoftwareUpdateDone,
            -1,
            -1,
            null
        );
        // Relies on SetupConductor and its Parameters being set before this override runs, since
        // neither is null-checked here.
        var textSource = SoftwareUpdateTextProvider.GetCurrentUpdateProgressTextBlock(SetupConductor.Parameters.Product, productProgress, false);

        PageTitle = textSource.Title;
        BodyText = textSource.ProgressText;
        MetaText = textSource.AdditionalDescriptionText;
    }
    #endregion

    #region Actions

    /// <summary>
    /// Force the update to abort. This is only intended for testing.
    /// </summary>
    private async void DeveloperOnlyAbortUpdate()
    {
        OverlayView.Instance.OverlayViewModel.IsLoading = true;
        // Publishing does not wait for the abort to finish, so the loader below stays for a fixed
        // five seconds, whatever the outcome.
        _messengerHub.Publish(new AbortSoftwareUpdateMessage_TestersOnly(this));
        await Task.Delay(TimeSpan.FromSeconds(5));
        OverlayView.Instance.OverlayViewModel.IsLoading = false;
    }

    private async void Done()
    {
        // Done only moves the conductor to its next component and does not touch the update
        // itself.
        await SetupConductor.NextComponentAsync();
    }

    #endregion
}
