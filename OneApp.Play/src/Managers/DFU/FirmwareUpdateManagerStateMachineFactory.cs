/*
 * Builds the state machine that follows a product's firmware update, starting from the state
 * derived from the product when the machine is created. Triggers, such as those mapped from device
 * status by ToFirmwareUpdateTrigger, move it between states. Where Idle has a dynamic target,
 * GetDestinationState asks the product at fire time whether it is ready. Each call returns a new,
 * separately configured machine bound to the product given to the constructor.
 */
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using OneApp.Utilities.Statemachines;

namespace OneApp.Play.Managers.DFU;

public class FirmwareUpdateManagerStateMachineFactory
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(FirmwareUpdateManagerStateMachineFactory));
    private readonly IBlePortableAudioProduct _portableAudioProduct;

    public FirmwareUpdateManagerStateMachineFactory(IBlePortableAudioProduct portableAudioProduct)
    {
        _portableAudioProduct = portableAudioProduct;
    }

    public ExtendedStateMachine<PortableSoftwareUpdateStatesEnum, SoftwareUpdateTrigger> CreateFirmwareUpdateStateMachine()
    {
        // The starting state comes from the product rather than a fixed value, so a machine
        // created mid-update starts at the product's current stage.
        var initialOtatate = FirmwareUpdateManagerHelper.GetSoftwareUpdateStateFromProduct(_portableAudioProduct);
        _logger.Info($"Initial updatestate: {initialOtatate}");
        var otastateMachine = new ExtendedStateMachine<PortableSoftwareUpdateStatesEnum, SoftwareUpdateTrigger>(
            nameof(PortableSoftwareUpdateStatesEnum),
            initialOtatate);
        // Idle here is resolved when it fires, through GetDestinationState, rather than fixed at
        // configuration.
        otastateMachine.Configure(PortableSoftwareUpdateStatesEnum.ReadyToSendPackets)
            .Permit(SoftwareUpdateTrigger.PrepareForUpdate, PortableSoftwareUpdateStatesEnum.Initialize)
            .PermitDynamic(SoftwareUpdateTrigger.Idle, GetDestinationState)
            .Permit(SoftwareUpdateTrigger.Preparing, PortableSoftwareUpdateStatesEnum.UpdatingInProgress)
            .Permit(SoftwareUpdateTrigger.Downloading, PortableSoftwareUpdateStatesEnum.Timeout)
            .Permit(SoftwareUpdateTrigger.TransferTimeout, PortableSoftwareUpdateStatesEnum.Completed)
            .Permit(SoftwareUpdateTrigger.HasCompletedSuccessfully, PortableSoftwareUpdateStatesEnum.GetReady)
            .Permit(SoftwareUpdateTrigger.HasFailed, PortableSoftwareUpdateStatesEnum.Failed);

        otastateMachine.Configure(PortableSoftwareUpdateStatesEnum.GetReady)
            .PermitDynamic(SoftwareUpdateTrigger.Idle, GetDestinationState)
            .Permit(SoftwareUpdateTrigger.Preparing, PortableSoftwareUpdateStatesEnum.UpdatingInProgress)
            .Permit(SoftwareUpdateTrigger.HasFailed, PortableSoftwareUpdateStatesEnum.Failed);

        otastateMachine.Configure(PortableSoftwareUpdateStatesEnum.Initialize)
            .Permit(SoftwareUpdateTrigger.HasFailed, PortableSoftwareUpdateStatesEnum.Failed)
            .Permit(SoftwareUpdateTrigger.Preparing, PortableSoftwareUpdateStatesEnum.UpdatingInProgress);

        // Reentry lets repeated Preparing triggers be accepted while the machine stays in
        // UpdatingInProgress.
        otastateMachine.Configure(PortableSoftwareUpdateStatesEnum.UpdatingInProgress).PermitReentry(SoftwareUpdateTrigger.Preparing)
            .Permit(SoftwareUpdateTrigger.HasFailed, PortableSoftwareUpdateStatesEnum.Failed)
            .Permit(SoftwareUpdateTrigger.HasCompletedSuccessfully, PortableSoftwareUpdateStatesEnum.Completed)
            .Permit(SoftwareUpdateTrigger.Downloading, PortableSoftwareUpdateStatesEnum.Timeout);

        // No configured transition leads into TransferComplete or ReadyToSendPackets, so the
        // machine is in either one only when it starts there.
        otastateMachine.Configure(PortableSoftwareUpdateStatesEnum.TransferComplete).Permit(SoftwareUpdateTrigger.Preparing, PortableSoftwareUpdateStatesEnum.UpdatingInProgress)
            .Permit(SoftwareUpdateTrigger.HasFailed, PortableSoftwareUpdateStatesEnum.Failed);

        // In Timeout (the install kicked off), a completed-successfully trigger ends the update.
        otastateMachine.Configure(PortableSoftwareUpdateStatesEnum.Timeout)
            .Permit(SoftwareUpdateTrigger.TransferTimeout, PortableSoftwareUpdateStatesEnum.Completed).Permit(SoftwareUpdateTrigger.HasFailed, PortableSoftwareUpdateStatesEnum.Failed)
            .Permit(SoftwareUpdateTrigger.HasCompletedSuccessfully, PortableSoftwareUpdateStatesEnum.Completed);
        // From Failed, Idle goes to GetReady and PrepareForUpdate restarts at Initialize; these
        // are the only configured ways out of Failed.
        otastateMachine.Configure(PortableSoftwareUpdateStatesEnum.Failed)
            .Permit(SoftwareUpdateTrigger.Idle, PortableSoftwareUpdateStatesEnum.GetReady)
            .Permit(SoftwareUpdateTrigger.PrepareForUpdate, PortableSoftwareUpdateStatesEnum.Initialize);
        // Completed allows only reentry on HasCompletedSuccessfully, so no configured trigger leads
        // out of it.
        otastateMachine.Configure(PortableSoftwareUpdateStatesEnum.Completed).PermitReentry(SoftwareUpdateTrigger.HasCompletedSuccessfully);

        return otastateMachine;
    }

    /// <summary>
    /// Checked each time Idle fires, so the target reflects the product at that moment: not ready
    /// gives Initialize, ready gives UpdatingInProgress.
    /// </summary>
    private PortableSoftwareUpdateStatesEnum GetDestinationState()
    {
        return !FirmwareUpdateManagerHelper.IsInOtaReadyState(_portableAudioProduct) ? PortableSoftwareUpdateStatesEnum.Initialize : PortableSoftwareUpdateStatesEnum.UpdatingInProgress;
    }
}
