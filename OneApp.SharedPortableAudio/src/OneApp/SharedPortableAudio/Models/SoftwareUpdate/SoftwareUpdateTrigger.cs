namespace OneApp.SharedPortableAudio.Models.SoftwareUpdate;

/// <summary>
/// Events that drive the firmware update state machine.
/// </summary>
public enum SoftwareUpdateTrigger
{
    /// <summary>
    /// Didn't receive any trigger
    /// </summary>
    Idle,
    /// <summary>
    /// Check for updates
    /// </summary>
    CheckingForUpdates,

    /// <summary>
    /// New build version available
    /// </summary>
    NewVersionAvailable,

    /// <summary>
    /// No build version available
    /// </summary>
    NoVersionAvailable,

    /// <summary>
    /// the product is on a patched version and it's ready for the update
    /// </summary>
    ProductReadyToUpdate,

    /// <summary>
    /// To transfer the data to the product
    /// </summary>
    StartUpdate,

    /// <summary>
    /// Added a chunk of data in storage
    /// </summary>
    AppendData,

    /// <summary>
    ///  Verification trigger with installation step.
    /// </summary>
    DownloadFinished,

    /// <summary>
    /// A command to kick off the update.
    /// </summary>
    KickOff,

    /// <summary>
    ///The Step of just confirming the update after the installation.
    /// </summary>
    UpdateDone,

    /// <summary>
    /// Pause the transfer manually
    /// </summary>
    Paused,

    /// <summary>
    /// Resume the transfer
    /// </summary>
    Resume,

    /// <summary>
    ///To stop the update
    /// </summary>
    Cancel,

    /// <summary>
    /// Failure step
    /// </summary>
    Failed,

    /// <summary>
    /// Retry the update.
    /// </summary>
    Retry,

    // Triggers of the Play firmware update state machine.
    None,
    PrepareForUpdate,
    Preparing,
    Downloading,
    TransferTimeout,
    TransferTimedOut = TransferTimeout,
    HasCompletedSuccessfully,
    HasFailed = Failed,
    // The update manager starts over from Failed with the trigger the machine permits there.
    StartOver = PrepareForUpdate,
}
