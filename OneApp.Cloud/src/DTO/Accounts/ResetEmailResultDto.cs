namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// Whether the cloud sent the reset mail, and to which address.
/// </summary>
public class ResetEmailResultDto
{
    public string Email { get; set; }

    public bool EmailSent { get; set; }
}
