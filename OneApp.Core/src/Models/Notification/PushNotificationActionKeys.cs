/*
 * Constant action keys for push notifications. Every value except AppLogsRequested equals its
 * member name without a trailing Action suffix, so SoftwareUpdateAction is SoftwareUpdate.
 * AppLogsRequested instead holds RequestAppLogsUpload, so compare against the constant rather than
 * against text guessed from the member name.
 */
namespace OneApp.Core.Models.Notification
{
	public class PushNotificationActionKeys
	{
		public const string SoftwareUpdateAction = "SoftwareUpdate";
		public const string InstallSoftwareUpdateAction = "InstallSoftwareUpdate";
		public const string RemoteDiagnosticsConsentAction = "RemoteDiagnosticsConsent";
		public const string ProductSettings = "ProductSettings";
		public const string ProductPage = "ProductPage";
		public const string ProductConfiguration = "ProductConfiguration";
		public const string UserProfile = "UserProfile";
		public const string Support = "Support";
		public const string ProductCampaignPurchase = "ProductCampaignPurchase";
		public const string ImageUploadAction = "ImageUpload";
		public const string PersonalizedFeed = "PersonalizedFeed";
		public const string MaintenanceMessage = "MaintenanceMessage";
		public const string AppLogsRequested = "RequestAppLogsUpload";
	}
}
