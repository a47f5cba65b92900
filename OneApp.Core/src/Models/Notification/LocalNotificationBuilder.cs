namespace OneApp.Core.Models.Notification
{
	using System;
	using System.Collections.Generic;
	using Images;
	using OneApp.Core.Interfaces.Managers.InAppNotificationManager;

	/// <summary>
	/// Collects the options of a local notification step by step; Build takes a snapshot of them.
	/// The notify time is now unless set.
	/// </summary>
	public class LocalNotificationBuilder
	{
		public string Title { get; private set; } = string.Empty;
		public string Message { get; private set; } = string.Empty;
		public DateTime NotifyTime { get; private set; } = DateTime.Now;
		public List<NotificationAction> Actions { get; } = [];
		public bool IsLoader { get; private set; }
		public ImageType ImageType { get; private set; }
		public List<KeyValuePair<string, string>> Extras { get; } = [];
		public LocalNotificationTypeEnum NotificationType { get; private set; } = LocalNotificationTypeEnum.Default;

		public LocalNotificationBuilder SetTitle(string title)
		{
			Title = title;
			return this;
		}

		public LocalNotificationBuilder SetMessage(string message)
		{
			Message = message;
			return this;
		}

		public LocalNotificationBuilder SetNotifyTime(DateTime notifyTime)
		{
			NotifyTime = notifyTime;
			return this;
		}

		public LocalNotificationBuilder SetImageType(ImageType imageType)
		{
			ImageType = imageType;
			return this;
		}

		/// <summary>
		/// Extras travel with the notification on Android and come back when it is tapped.
		/// </summary>
		public LocalNotificationBuilder AddExtraForAndroid(string key, string value)
		{
			Extras.Add(new KeyValuePair<string, string>(key, value));
			return this;
		}

		public LocalNotificationBuilder AddNotificationType(LocalNotificationTypeEnum notificationType)
		{
			NotificationType = notificationType;
			return this;
		}

		public LocalNotificationConfig Build() => new(this);
	}
}
