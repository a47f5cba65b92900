/*
 * Hub message describing a notification: its text, type, cooldown, duration, optional click action
 * and optional action text. The constructor resolves the duration before it stores the values.
 */
namespace OneApp.Core.Models.Messaging
{
	using System;

	public class NotificationMessage : ITinyMessage
	{
		public NotificationMessage(string message,
			NotificationType type = NotificationType.General,
			CooldownDuration cooldownDuration = CooldownDuration.None,
			NotificationDuration? duration = null,
			Action clickAction = null,
			string actionText = null)
		{
			NotificationDuration notificationDuration;

			if (duration.HasValue)
			{
				notificationDuration = duration.GetValueOrDefault();
			}
			else
			{
				// An explicit duration always wins. Without one, a notification that has action
				// text gets Long and otherwise gets Default, so action text Undo with a null
				// duration yields Long.
				notificationDuration = actionText != null
					? NotificationDuration.Long
					: NotificationDuration.Default;
			}

			Message = message;
			ActionText = actionText;
			Type = type;
			Cooldown = cooldownDuration;
			ClickAction = clickAction;
			Duration = notificationDuration;
		}
		public object Sender { get; }
		public string Message { get; }
		public string ActionText { get; }
		public NotificationType Type { get; }
		public Action ClickAction { get; }

		public CooldownDuration Cooldown { get; }
		/// <summary>
		/// Duration, unlike the other values, can still be changed after construction.
		/// </summary>
		public NotificationDuration Duration { get; set; }
	}
}
