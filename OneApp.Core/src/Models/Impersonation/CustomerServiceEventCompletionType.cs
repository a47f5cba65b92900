/*
 * Completion kinds for a customer service event, numbered 0 to 4.
 */
namespace OneApp.Core.Models.Impersonation 
{
	public enum CustomerServiceEventCompletionType
	{
		Installation,
      	ServiceRepair,
      	Troubleshooting,
      	Followup,
		Repair
	}
}
