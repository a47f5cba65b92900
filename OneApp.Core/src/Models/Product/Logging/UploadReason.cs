namespace OneApp.Core.Models.Product.Logging;

/// <summary>
/// Reasons a product log upload was started. Manual is the default.
/// </summary>
public enum UploadReason
{
	Manual,
	Automatic,
	Crash,
	AutoUploadPanicEvents,
	UserRequested
}
