/*
 * Fixed view of a LocalNotificationBuilder: the constructor reads each builder value once, and
 * none of the properties can be reassigned afterwards. Actions is copied into a new list, while
 * Extras is stored exactly as the builder returns it. A null builder, or a null Actions on the
 * builder, makes the constructor throw.
 */
namespace OneApp.Core.Models.Notification
{
	using System;
	using System.Collections.Generic;
	using OneApp.Core.Interfaces.Managers;
	using Images;
	using OneApp.Strings;
	using InAppNotificationManager = OneApp.Core.Interfaces.Managers.InAppNotificationManager;

	public class LocalNotificationConfig
	{
		public LocalNotificationConfig(LocalNotificationBuilder builder)
		{
			Title = builder.Title;
			Message = builder.Message;
			NotifyTime = builder.NotifyTime;
			Actions = new List<NotificationAction>(builder.Actions);
			IsLoader = builder.IsLoader;
			ImageType = builder.ImageType;
			Extras = builder.Extras;
			NotificationTypeEnum = builder.NotificationType;
		}

		/// <summary>
		/// Enum type nested in the InAppNotificationManager named by the alias above.
		/// </summary>
		public InAppNotificationManager.LocalNotificationTypeEnum
			NotificationTypeEnum { get; }

		public string Title { get; }
		public string Message { get; }
		public DateTime NotifyTime { get; }
		public List<NotificationAction> Actions { get; }
		public bool IsLoader { get; }
		public ImageType ImageType { get; }
		public List<KeyValuePair<string, string>> Extras { get; }
	}
}
