namespace OneApp.Core.Models.Notification
{
	using Product;

	/// <summary>
	/// Button shown on a notification; Identifier tells which action was picked.
	/// </summary>
	public class NotificationAction
	{
		/// <summary>
		/// The action a local notification carries to install a downloaded software update.
		/// </summary>
		public const string InstallSoftwareUpdate = PushNotificationActionKeys.InstallSoftwareUpdateAction;


		public string Identifier { get; set; }
		public string Title { get; set; }
		public int IconResourceId { get; set; }
	}
}
