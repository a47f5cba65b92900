/*
 * Credential assignment outcomes; DidComplete and DidNotComplete alias Assigned and Failed.
 */
namespace OneApp.Dratedex.Helpers.Security;

public enum ProductCredentialsAssignmentResult
{
  Unknown,
  Assigned,
  AlreadyAssigned,
  Failed,
  DidComplete = Assigned,
  DidNotComplete = Failed
}
