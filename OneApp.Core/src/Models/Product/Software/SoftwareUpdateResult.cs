namespace OneApp.Core.Models.Product.Software;

/// <summary>
/// Outcomes of a software update attempt or of a check for updates.
/// </summary>
public enum SoftwareUpdateResult
{
	/// <summary>
	/// As member 0, NoUpdateAvailable is the default for an unset result.
	/// </summary>
	NoUpdateAvailable,
	SoftwareUpdateCheckFailed,
	SoftwareUpdated,
	SoftwareUpdateFailed,
	SoftwareUpdateFailedDueToWrongType,
	SoftwareUpdateCheckInProgress,
	Aborted,
	AlreadyUpToDate,
	AlreadyUpdated,
	Cancelled,
	CommunicationError,
	ErrorDownloading,
	Failed,
	FailedToCheckForUpdate,
	FailedToStartUpdateProcess,
	FailedToUpdate,
	InSafeModeFailed,
	NoUpdateFound,
	NoUpdates,
	NotApplicable,
	NotSuccesReasonUnknown,
	OtherUpdateInProgress,
	/// <summary>
	/// Success is 22, and the two aliases below share that value, so a switch cannot list Success
	/// and an alias as separate cases.
	/// </summary>
	Success,
	SuccessOnSecondaryFail,
	TooMuchStrainFailed,
	UnknownError,
	UpdateTargetingAnotherProduct,
	// Spellings of Success: the portable update manager returns UpdateSuccessful, the update tasks read SuccessfullyUpdated.
	SuccessfullyUpdated = Success,
	UpdateSuccessful = Success
}
