/*
 * Maps the device's software-update state onto two different app enums through two independent
 * switch expressions with no shared state. A device state added to one table must also be added to
 * the other. Otherwise it reaches each table's fallback, and the fallbacks differ: the first
 * passes Empty through the debug helper and returns the helper's result, while the second silently
 * returns Unknown.
 */
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SoftwareUpdate;

namespace OneApp.Mozart.Extensions;

internal static class MozartSoftwareExtensions
{
	/// <summary>
	/// All failure kinds collapse to Error, and both NoUpdatesAvailable and Idle become Idle.
	/// Unlisted values return Empty after being reported through the debug helper.
	/// </summary>
	public static SoftwareUpdateState ConvertFromMozartStatus(this MozartSoftwareUpdateStateValue value)
	{
		// UpdateAvailable and UpdateDownloaded both give Available here, so consumers of this
		// mapping cannot tell whether the download has finished. ToCommon keeps them apart as
		// Found and ReadyToInstall.
		return value switch
		{
			MozartSoftwareUpdateStateValue.Checking => SoftwareUpdateState.Checking,
			MozartSoftwareUpdateStateValue.DownloadingUpdate => SoftwareUpdateState.Downloading,
			MozartSoftwareUpdateStateValue.InstallationFailed => SoftwareUpdateState.Error,
			MozartSoftwareUpdateStateValue.DownloadFailed => SoftwareUpdateState.Error,
			MozartSoftwareUpdateStateValue.SchedulerFailed => SoftwareUpdateState.Error,
			MozartSoftwareUpdateStateValue.UpdateCheckFailed => SoftwareUpdateState.Error,
			MozartSoftwareUpdateStateValue.Idle => SoftwareUpdateState.Idle,
			MozartSoftwareUpdateStateValue.InstallingUpdate => SoftwareUpdateState.Installing,
			MozartSoftwareUpdateStateValue.InstallingAutomaticUpdate => SoftwareUpdateState.Installing,
			MozartSoftwareUpdateStateValue.NoUpdatesAvailable => SoftwareUpdateState.Idle,
			MozartSoftwareUpdateStateValue.Rebooting => SoftwareUpdateState.Rebooting,
			MozartSoftwareUpdateStateValue.UpdateAvailable => SoftwareUpdateState.Available,
			MozartSoftwareUpdateStateValue.UpdateDownloaded => SoftwareUpdateState.Available,
			MozartSoftwareUpdateStateValue.InstallationDonePendingReboot => SoftwareUpdateState.InstallationDoneReboot,
			_ => global::OneApp.Utilities.DebugTask.ShouldNotBeCalledValue(SoftwareUpdateState.Empty, $"Unhandled mozart swupdate state: {value}"),
		};
	}

	/// <summary>
	/// Unlike the mapping above, failures, Rebooting and pending reboot fall to Unknown here, and
	/// Idle means UpToDate.
	/// </summary>
	public static CommonSoftwareUpdateStatesEnum ToCommon(this MozartSoftwareUpdateStateValue updateState)
	{
		// Idle and NoUpdatesAvailable stay distinct here as UpToDate and NoneFound, whereas the
		// first mapping merges them into Idle. For example, DownloadFailed gives Error above but
		// Unknown here.
		return updateState switch
		{
			MozartSoftwareUpdateStateValue.Checking => CommonSoftwareUpdateStatesEnum.Checking,
			MozartSoftwareUpdateStateValue.DownloadingUpdate => CommonSoftwareUpdateStatesEnum.Downloading,
			MozartSoftwareUpdateStateValue.Idle => CommonSoftwareUpdateStatesEnum.UpToDate,
			MozartSoftwareUpdateStateValue.NoUpdatesAvailable => CommonSoftwareUpdateStatesEnum.NoneFound,
			MozartSoftwareUpdateStateValue.UpdateAvailable => CommonSoftwareUpdateStatesEnum.Found,
			MozartSoftwareUpdateStateValue.UpdateDownloaded => CommonSoftwareUpdateStatesEnum.ReadyToInstall,
			MozartSoftwareUpdateStateValue.InstallingUpdate or
			MozartSoftwareUpdateStateValue.InstallingAutomaticUpdate => CommonSoftwareUpdateStatesEnum.Installing,
			_ => CommonSoftwareUpdateStatesEnum.Unknown
		};
	}
}
