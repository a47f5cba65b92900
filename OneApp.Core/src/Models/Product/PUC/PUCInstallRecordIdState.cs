namespace OneApp.Core.Models.Product.PUC;

/// <summary>
/// Progress and result states of an install record download.
/// </summary>
public enum PUCInstallRecordIdState
{
	Unknown,
	Idle,
	DownloadFailed,
	DownloadFinished,
	Downloading,
	GettingUrl,
	UrlInvalid,
	NotInstalled,
	Ongoing,
	Success,
	Failed,
	Cancelled
}
