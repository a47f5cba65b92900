/*
 * Impersonation states, valued 0 to 3 in declaration order.
 */
namespace OneApp.Core.Models.Support;

public enum ImpersonationState
{
    Normal,
    Ending,
    Default,
    TimeWarning
}
