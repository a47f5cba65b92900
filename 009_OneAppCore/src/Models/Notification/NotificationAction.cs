namespace OneApp.Core.Models.Notification
{
	using Product;

	/// <summary>
	/// Button shown on a notification; Identifier tells which action was picked.
	/// </summary>
	public class NotificationAction
	{
		public string Identifier { get; set; }
		public string Title { get; set; }
		public int IconResourceId { get; set; }
	}
}
