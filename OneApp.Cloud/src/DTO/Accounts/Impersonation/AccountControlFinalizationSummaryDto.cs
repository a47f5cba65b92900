namespace OneApp.Cloud.DTO.Accounts.Impersonation;

/// <summary>
/// The summary sent to finalise account control.
/// </summary>
public class AccountControlFinalizationSummaryDto
{
    public CustomerServiceEventDto CustomerServiceEvent { get; set; }
}
