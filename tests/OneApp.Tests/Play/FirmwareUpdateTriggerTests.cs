using OneApp.Play.Managers.DFU;
using OneApp.SharedPortableAudio.Ble.DFU.Read;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using Xunit;

namespace OneApp.Tests.Play;

public class FirmwareUpdateTriggerTests
{
    [Fact]
    public void ProductStatusesFireTheTriggersTheUpdateMachineIsConfiguredWith()
    {
        Assert.Equal(SoftwareUpdateTrigger.Idle, OtaStatus.NotInitialized.ToFirmwareUpdateTrigger());
        Assert.Equal(SoftwareUpdateTrigger.Preparing, OtaStatus.ReceiveImage.ToFirmwareUpdateTrigger());
        Assert.Equal(SoftwareUpdateTrigger.Downloading, OtaStatus.Hanging.ToFirmwareUpdateTrigger());
        Assert.Equal(SoftwareUpdateTrigger.HasCompletedSuccessfully, OtaStatus.TransferCompleteAndValidated.ToFirmwareUpdateTrigger());
        // The machine permits TransferTimeout; the status maps to it under its other name.
        Assert.Equal(SoftwareUpdateTrigger.TransferTimeout, OtaStatus.TransferTimeout.ToFirmwareUpdateTrigger());
        Assert.Equal(SoftwareUpdateTrigger.HasFailed, OtaStatus.Unknown.ToFirmwareUpdateTrigger());
        // The device's error fires the trigger that takes the machine to Fail, where the manager starts over.
        Assert.Equal(SoftwareUpdateTrigger.HasFailed, OtaStatus.Error.ToFirmwareUpdateTrigger());
        Assert.Equal(SoftwareUpdateTrigger.None, OtaStatus.Paused.ToFirmwareUpdateTrigger());
    }
}
