namespace OneApp.SharedPortableAudio.Models.SoftwareUpdate;

/// <summary>
/// States of a firmware update, in roughly the order a transfer moves through them; the last two
/// are used only by background updates.
/// </summary>
public enum PortableSoftwareUpdateStatesEnum
{
    /// <summary>
    /// OTA state after Device Initialization
    /// </summary>
    Unknown,


    /// <summary>
    /// Ready to start transfer
    /// </summary>

    NotStarted,

    /// <summary>
    /// OTA state after FOTA information is read
    /// </summary>
    OtaReady,


    /// <summary>
    /// Downloading and Verifying Package
    /// </summary>

    Downloading,

    /// <summary>
    /// Preparing Data Transfer
    /// </summary>
    Downloaded,

    /// <summary>
    /// Transferring
    /// </summary>
    UploadingToFlash,

    /// <summary>
    /// Failed to transfer
    /// </summary>
    Failed,

    /// <summary>
    /// Successfully Paused transfer
    /// </summary>
    Paused,

    /// <summary>
    /// Software Update Completed
    /// </summary>
    Completed,
    /// <summary>
    /// Command sent to reboot the product to start installing
    /// </summary>
    BackgroundOnlyCompleted,
    /// <summary>
    /// The device is rebooting and in the process of transferring the FW
    /// </summary>
    BackgroundOnlyRebooting,

    // States of the Play firmware update state machine.
    Initialize,
    GetReady,
    ReadyToSendPackets,
    TransferComplete,
    Error,

    // States the Syrotec and Baldwin update managers report.
    Idle,
    Initializing,
    DownloadingPackage,
    FileReady,
    PreparingFileLeft,
    PreparingFileRight,
    TransferInProgress,
    TransferringLeft,
    TransferringRight,
    AttachingRight,
    SoftwareTransferInProgress,
    SoftwareTransferComplete,
    ApplyingFile,
    Installing,
    ReadyForDisconnect,
    Rebooting,
    Reconnecting,
    UpdateFinishedSuccessfully,
    Aborting,

    // The Play update manager's names for the machine's states: a start is written from Ready, data
    // appended from Requesting and Processing (the transfer the update page shows as Downloading), the
    // install kicked off from Transferring (shown as UploadingToFlash).
    Ready = Initialize,
    Requesting = GetReady,
    Processing = Downloading,
    UpdatingInProgress = Processing,
    Transferring = UploadingToFlash,
    Timeout = Transferring,
    Fail = Failed
}
