/*
 * Subscriber error handler that ignores every message and exception it is handed, so subscriber
 * failures produce no output here.
 */
namespace OneApp.Core.Models.Messaging
{
	using System;

	public class DefaultSubscriberErrorHandler : ISubscriberErrorHandler
	{
		public void Handle(ITinyMessage message, Exception exception)
		{
			// Do nothing
		}
	}
}
