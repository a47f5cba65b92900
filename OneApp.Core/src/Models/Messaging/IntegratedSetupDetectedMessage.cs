/*
 * Hub message carrying two device names, MasterName and SlaveName, assigned after construction.
 */
namespace OneApp.Core.Models.Messaging
{
	public class IntegratedSetupDetectedMessage : ITinyMessage
	{
		public object Sender { get; }
		public string MasterName { get; set; }
		public string SlaveName { get; set; }
	}
}
