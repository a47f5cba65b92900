namespace OneApp.Core.Models.Product.Software;

// states are derived from underlying statemachine for software update update
public enum CommonSoftwareUpdateStatesEnum
{
	Unknown,
	Idle,
	EstimatingProgressCheckingForUpdates,
	UpdateAvailable,
	EstimatingProgressCaseUpdatePreparingSoftwareUpdatePart1,
	EstimatingProgressCaseUpdatePreparingSoftwareUpdatePart2,
	InProgressDownloadingOrTransferring,
	InProgressDownloaded,
	FinishingInstalling,
	FinishingRebooting,
	FinishingBluetoothUploadingToFlash,
	FinishingCaseUpdateCleaningUp,
	FinishingCaseRegisteringWithCloud,
	FinishingCaseUpdate,
	BackgrounOnlyPaused,
	BackgroundOnlyDownloadingPackage,
	/// <summary>
	/// Finished through ReconnectAfterRebootFailed follow the in-progress states. Values follow
	/// declaration order, so an insertion shifts every later value.
	/// </summary>
	Finished,
	Failed,
	NoUpdateAvailable,
	UserCancelled,
	ReconnectAfterRebootFailed,
	Checking,
	Downloading,
	UpToDate,
	NoneFound,
	Found,
	ReadyToInstall,
	Installing,
	Started,
	Ready,
	Restarting,
	NotStarted,
	RepickingUpdateSite,
	DownloadFinished,
	OtaReady,
	UpdateSuccess,
	UpdateFailed,
	Error,
	NoCapability,
	Canceled,
	Aborted
}
