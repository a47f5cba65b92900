namespace OneApp.Cloud.DTO.Accounts.Impersonation;

/// <summary>
/// Whether a finalisation report may be sent, and for which service event.
/// </summary>
public class AccountControlFinalizationContextDto
{
    public bool AllowFinalizationReport { get; set; }

    public CustomerServiceEventContextDto CustomerServiceEventContext { get; set; }
}
