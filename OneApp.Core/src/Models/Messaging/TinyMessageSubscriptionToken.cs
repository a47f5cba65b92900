/*
 * Token given for a hub subscription; disposing it asks the hub to unsubscribe this token. The hub
 * is held only through a WeakReference, so an outstanding token does not keep the hub alive.
 */
namespace OneApp.Core.Models.Messaging
{
	using System;
	using System.Reflection;
	using OneApp.Core.Interfaces.Services;

	public sealed class TinyMessageSubscriptionToken : IDisposable
	{
		#region Fields

		private WeakReference _Hub;

		private Type _MessageType;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the TinyMessageSubscriptionToken class.
		/// </summary>
		/// <param name="hub">Hub to unsubscribe from</param>
		/// <param name="messageType">Message type to unsubscribe</param>
		public TinyMessageSubscriptionToken(ITinyMessengerHub hub, Type messageType)
		{
			if (hub == null)
			{
				throw new ArgumentNullException("hub");
			}

			// Any type that does not implement ITinyMessage is rejected, so passing typeof(string)
			// throws ArgumentOutOfRangeException.
			if (!typeof(ITinyMessage).GetTypeInfo().IsAssignableFrom(messageType.GetTypeInfo()))
			{
				throw new ArgumentOutOfRangeException("messageType");
			}

			_Hub = new WeakReference(hub);
			_MessageType = messageType;
		}

		#endregion Constructors

		public void Dispose()
		{
			// The hub can be collected between the IsAlive check and the Target read, so the
			// pattern match guards against a null target. If the hub is gone, disposal only
			// suppresses finalisation.
			if (_Hub.IsAlive)
			{
				if (_Hub.Target is ITinyMessengerHub hub)
				{
					hub.Unsubscribe(this);
				}
			}

			GC.SuppressFinalize(this);
		}
	}
}
