/*
 * Immutable hub message carrying its sender and a single flag that says whether proceeding is
 * allowed.
 */
namespace OneApp.Core.Models.Messaging
{
	public class ProceedWithRebootMessage : ITinyMessage
	{
		public bool CanProceed { get; }

		public ProceedWithRebootMessage(object sender, bool canProceed)
		{
			Sender = sender;
			CanProceed = canProceed;
		}

		public object Sender { get; }
	}
}
