/*
 * Outcomes of an update check shown during setup. None of the names are aliases.
 */
namespace OneApp.Core.Models.Product.Software;

public enum SetupUpdateCheckState
{
	NotCheckedYet,
	HasAnUpdate,
	HaveNoUpdates,
	UpdatesNotSupportedFromApp,
	DisabledUpdatesDuringSetup,
	CheckFailed,
	Available,
	ConnectivityFailed,
	Disabled,
	ErrorCheckingSoftware,
	Failed,
	HasNewUpdate,
	New,
	NoUpdate,
	NoUpdateAvailable,
	None,
	NotAvailable,
	NotSupported,
	NothingAvailable,
	SoftwareUpdatingDisabled,
	/// <summary>
	/// Unknown is 20, not 0, so an unset value reads as NotCheckedYet.
	/// </summary>
	Unknown,
	Unsupported,
	UpdateAvailable,
	UpdateComplete,
	UpdatesAvailable
}
