/*
 * Pairs a flag that allows a finalization report with a customer service event context.
 */
namespace OneApp.Core.Models.Impersonation
{
    public class AccountControlFinalizationContext
    {
        public bool AllowFinalizationReport { get; set; }
        public CustomerServiceEventContext CustomerServiceEventContext { get; set; }
    }
}
