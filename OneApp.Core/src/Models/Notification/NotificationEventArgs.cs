/*
 * Generic event arguments carrying one notification of any type, fixed at construction.
 */
namespace OneApp.Core.Models.Notification
{
	using System;

	public class NotificationEventArgs<T> : EventArgs
	{
		public NotificationEventArgs(T notification)
		{
			Notification = notification;
		}

		public T Notification { get; }
	}
}
